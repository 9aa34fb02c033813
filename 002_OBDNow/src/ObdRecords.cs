/*
 * Holds plain data for diagnostic records, trouble-code descriptions, vehicle details, adapter
 * status and recording sessions. Each type stores strings, flags or identifiers, mostly through
 * get/set pairs over private fields with no validation, so whatever a caller assigns comes back
 * unchanged. The types share no state and need no call order. Only SessionRecord reaches outside
 * itself, taking its default label from ResourceStrings when it is constructed.
 */
using System;
using System.Linq;

namespace com.cynotec.OBDNow
{
    #region ObdRecordStructure
    /// <summary>
    /// Holds one record as ten independent strings, and each property reads and writes exactly one
    /// private field.
    /// </summary>
    class ObdRecord
    {
        private string strFAnswer;
        private string strSAnswer;
        private string strTAnswer;
        private string strA3ans;
        private string strA4ans;
        private string strA5ans;
        private string strA6ans;
        private string strA7ans;
        private string strA8ans;
        private string strRec;
        public string Code
        {
            get { return strFAnswer; }
            set { strFAnswer = value; }
        }
        public string Title
        {
            get { return strSAnswer; }
            set { strSAnswer = value; }
        }
        public string Category
        {
            get { return strTAnswer; }
            set { strTAnswer = value; }
        }
        public string Source
        {
            get { return strA3ans; }
            set { strA3ans = value; }
        }
        public string Detail
        {
            get { return strA4ans; }
            set { strA4ans = value; }
        }
        public string Label
        {
            get { return strA5ans; }
            set { strA5ans = value; }
        }
        public string Note
        {
            get { return strA6ans; }
            set { strA6ans = value; }
        }
        public string Mode
        {
            get { return strA7ans; }
            set { strA7ans = value; }
        }
        public string Status
        {
            get { return strA8ans; }
            set { strA8ans = value; }
        }
        public string Reading
        {
            get { return strRec; }
            set { strRec = value; }
        }
        /// <summary>
        /// Fills eight of the ten properties in parameter order and puts the last argument into
        /// Reading, so Mode and Status stay null until set separately. Example: new
        /// ObdRecord("a","b","c","d","e","f","g","h") gives Code "a", Note "g" and Reading "h".
        /// </summary>
        internal ObdRecord(string f, string s, string t, string a3, string a4, string a5, string a6, string recommend)
        {
            Code = f;
            Title = s;
            Category = t;
            Source = a3;
            Detail = a4;
            Label = a5;
            Note = a6;
            Reading = recommend;

        }
        /// <summary>
        /// Leaves every property null, so callers can assign the properties one at a time.
        /// </summary>
        internal ObdRecord()
        {
        }
    }
    #endregion
    #region TroubleCodeStructure
    /// <summary>
    /// Describes a trouble code with four strings, each property backed by one private field.
    /// </summary>
    class TroubleCodeInfo
    {
        private string strFAnswer;
        private string strSAnswer;
        private string strTAnswer;
        private string strA3ans;
        public string Name
        {
            get { return strFAnswer; }
            set { strFAnswer = value; }
        }
        public string Summary
        {
            get { return strSAnswer; }
            set { strSAnswer = value; }
        }
        public string Cause
        {
            get { return strTAnswer; }
            set { strTAnswer = value; }
        }
        public string Remedy
        {
            get { return strA3ans; }
            set { strA3ans = value; }
        }

        /// <summary>
        /// Arguments map in order to Name, Summary, Cause and Remedy, and no other constructor is
        /// shown, so all four must be passed even when some are null.
        /// </summary>
        internal TroubleCodeInfo(string f, string s, string t, string a3)
        {
            Name = f;
            Summary = s;
            Cause = t;
            Remedy = a3;


        }
    }
    #endregion
    #region VehicleInfoStructure
    /// <summary>
    /// Keeps vehicle details as strings, so Year is not parsed or checked and may hold any text.
    /// </summary>
    class ObdVehicleInfo
    {
        private string strMake;
        private string strModel;
        private string strYear;
        private string strEngine;
        private string strFuel;
        private string strTransmission;
        private string strRegion;
        public string Make
        {
            get { return strMake; }
            set { strMake = value; }
        }
        public string Model
        {
            get { return strModel; }
            set { strModel = value; }
        }
        public string Year
        {
            get { return strYear; }
            set { strYear = value; }
        }
        public string Engine
        {
            get { return strEngine; }
            set { strEngine = value; }
        }
        public string Fuel
        {
            get { return strFuel; }
            set { strFuel = value; }
        }
        public string Transmission
        {
            get { return strTransmission; }
            set { strTransmission = value; }
        }
        public string Region
        {
            get { return strRegion; }
            set { strRegion = value; }
        }

        /// <summary>
        /// Leaves all seven properties null.
        /// </summary>
        internal ObdVehicleInfo()
        {
        }
        /// <summary>
        /// Copies each argument into the property in the same position, without trimming or
        /// checking.
        /// </summary>
        internal ObdVehicleInfo(string make, string model, string year, string engine, string fuel, string transmission, string region)
        {
            Make = make;
            Model = model;
            Year = year;
            Engine = engine;
            Fuel = fuel;
            Transmission = transmission;
            Region = region;
        }
    }
    #endregion
    #region AdapterStateStructure
    class AdapterState
    {
        /// <summary>
        /// IsReady reads and writes this field directly, so the field holds exactly what callers
        /// store through IsReady.
        /// </summary>
        private bool isException;
        private string strMessage;
        public bool IsReady
        {
            get { return isException; }
            set { isException = value; }
        }
        public string StatusMessage
        {
            get { return strMessage; }
            set { strMessage = value; }
        }

        /// <summary>
        /// Starts not ready with an empty, non-null message, so code can read StatusMessage right
        /// after construction without a null check.
        /// </summary>
        public AdapterState()
        {
            IsReady = false;
            StatusMessage = string.Empty;
        }
    }
    #endregion
    #region DataRecordingStructures
    /// <summary>
    /// Class to hold data recording session information
    /// </summary>
    class SessionRecord
    {
        /// <summary>
        /// These are public fields, not properties, and the constructor does not set SessionId,
        /// CreatedAt, DeviceId or VehicleId, so they keep their type defaults until a caller
        /// assigns them.
        /// </summary>
        public Guid SessionId;
        public DateTime CreatedAt;
        public string Label;
        public string Notes;
        public Guid DeviceId;
        public Guid VehicleId;

        /// <summary>
        /// Sets only Label and Notes. Label comes from ResourceStrings.Lookup, and Notes starts as
        /// an empty string rather than null.
        /// </summary>
        public SessionRecord()
        {

            Label = ResourceStrings.Lookup(24888);
            Notes = string.Empty; 
        }
    }

    #endregion
}
