using System;

namespace com.cynotec.OBDIIAndroid
{
    /// <summary>
    /// Represents a event that contains information about the sampling rate
    /// of sensor requests.
    /// </summary>
    public class SampleRate : EventArgs
    {
        /// <summary>
        /// Both times stay at DateTime.MinValue when no start time was recorded, which makes
        /// ElapsedSeconds zero.
        /// </summary>
        private DateTime _requestTime;
        private DateTime _responseTime;
        /// <summary>
        /// The sample count used to compute the rate.
        /// </summary>
        public double SampleCount;

        /// <summary>
        /// The number of seconds elapsed between the start and the response.
        /// </summary>
        public double ElapsedSeconds { get { return (_responseTime.TimeOfDay.TotalSeconds - _requestTime.TimeOfDay.TotalSeconds); } }
        /// <summary>
        /// The number of samples per-second completed (throughput)
        /// </summary>
        public string RatePerSecond
        {
            get
            {
                double ratePerSecond = 0;
                // With zero samples or non-positive elapsed time, the rate stays 0 and no division
                // happens.
                if (SampleCount > 0)
                {
                    try {
                        if (ElapsedSeconds > 0)
                            ratePerSecond = SampleCount / ElapsedSeconds;
                    }
                    catch (Exception ex) { var m = ex.Message; }
                }
                return ratePerSecond.ToString(StringTable.GetString(5542));
            }
        }

        /// <summary>
        /// Constructs a SampleRate from the current monitoring state
        /// </summary>
        public SampleRate()
        {
            // MinValue means no start time is recorded. All fields then keep their defaults, and
            // RatePerSecond reports 0.
            if (ObdEventHub.StartTime != DateTime.MinValue)
            {
                _requestTime = ObdEventHub.StartTime;
                SampleCount = ObdEventHub.ElapsedTime;
                _responseTime = DateTime.Now;
            }
        }
    }
}
