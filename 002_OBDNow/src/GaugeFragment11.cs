/*
 * Hosts two circular temperature gauges on a page nested inside a GaugeFragment, taking display
 * mode, gauge count and animation speed from that parent and the theme from a static field set at
 * creation. OnCreateView inflates the layout and configures both gauges only when the gauge count
 * is One. OnResume and OnPause attach and detach a handler on the OBD interpreter. That handler
 * routes each reading to one gauge by sensor value, and a full-screen request from either gauge
 * opens FullScreenGaugeActivity with the gauge type and display settings.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Content;
using SkiaSharp;
using System.Collections.Generic;
using System.Globalization;
using Android.Support.V4.App;

using com.cynotec.OBDIIAndroid;

namespace com.cynotec.OBDNow
{
    internal class GaugeFragment11 : Fragment
    {
        /// <summary>
        /// Static, so every instance shares it. CreateForPosition overwrites it with the parent's
        /// current theme each time a page is made.
        /// </summary>
        static BackgroundType _backgroundType;
        CircularGauge _first;
        CircularGauge _second;
        SKColor _color;
        bool _drawSighter;
        /// <summary>
        /// Set in OnCreateView and read again by the subscribe and unsubscribe methods, so all
        /// three stay gated on the same condition.
        /// </summary>
        GaugeNumber _gaugeId;
        GaugeAnimationSpeed _gaugeAnimationSpeed;
        CircularGaugeDisplayDigitalValue _displayDigitalValue;
        readonly string _logCatTag = "CircularGaugeDemo.Page";

        public GaugeFragment11()
        {

        }

        /// <summary>
        /// The id is only stored in the argument bundle under "pageId"; nothing shown here reads it
        /// back.
        /// </summary>
        internal static GaugeFragment11 CreateForPosition(int id)
        {
            var fragment = new GaugeFragment11
            {
                Arguments = new Bundle()
            };
            fragment.Arguments.PutInt("pageId", id);

            _backgroundType = GaugeFragment.ThemeType;

            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            View view = null;

            // The parent must be a GaugeFragment. Any other parent makes the cast throw, and a
            // missing parent leaves a null that throws on member access.
            _displayDigitalValue = ((GaugeFragment)ParentFragment).DigitalValueMode;
            _gaugeId = ((GaugeFragment)ParentFragment).GaugeCount;
            _gaugeAnimationSpeed = ((GaugeFragment)ParentFragment).AnimationSpeed;
            Log.Verbose(_logCatTag, "BackgroundType in Creator: ");

            // For any other gauge count, view stays null and is returned as null, and neither
            // gauge is created.
            if(_gaugeId == GaugeNumber.One)
            {
                view = inflater.Inflate(Resource.Layout.gauge, container, false);
            }

            // A background type outside these three leaves _color unchanged.
            if(_backgroundType == BackgroundType.CarbonFibre)
            {
                _color = SKColors.Transparent;
            }
            else if(_backgroundType == BackgroundType.Dark)
            {
                _color = SKColor.Parse("#161616");
            }
            else if(_backgroundType == BackgroundType.Color)
            {
                _color = SKColor.Parse(Resources.GetString(Resource.String.background));
            }

            // The gauges can only be looked up after the inflate above, which runs under the same
            // condition.
            if(_gaugeId == GaugeNumber.One)
            {
                _first = view.FindViewById<CircularGauge>(Resource.Id.first);
                _second = view.FindViewById<CircularGauge>(Resource.Id.second);
                CreateTheFirst();
                CreateTheSecond();
            }
            
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            Log.Verbose(_logCatTag, "Resuming the page: ");
            // Paired with the unsubscribe in OnPause so the handler is attached once per resume
            // and detached again before the page is paused.
            SubscribeToSensorData();
            return;
        }

        public override void OnPause()
        {
            base.OnPause();
            Log.Verbose(_logCatTag, "Pausing the page: ");
            UnsubscribeFromSensorData();
            return;
        }

        public override void OnDestroyView()
        {
            // Both views may be null when no layout was inflated, hence the checks before
            // disposing.
            if(_first != null)
            {
                _first.Dispose();
            }

            if(_second != null)
            {
                _second.Dispose();
            }

            base.OnDestroyView();


        }

        public override void OnDestroy()
        {
            if(_first != null)
            {
                _first.Dispose();
            }
            if(_second != null)
            {
                _second.Dispose();
            }
            base.OnDestroy();


        }

        void CreateTheFirst()
        {
            // The current region decides both the unit and the label scale for this gauge.
            bool isMetric = RegionInfo.CurrentRegion.IsMetric;

            if(isMetric)
            {
                // Eleven labels from 0 to 1000 in steps of 100.
                List<int> labels = new List<int>()
                {
                    0,
                    100,
                    200,
                    300,
                    400,
                    500,
                    600,
                    700,
                    800,
                    900,
                    1000
                };

                _first.Labels = labels;
                _first.Units = "°C";

            }

            else
            {
                // Ten labels from 0 to 1800 in steps of 200.
                List<int> labels = new List<int>()
                {
                    0,
                    200,
                    400,
                    600,
                    800,
                    1000,
                    1200,
                    1400,
                    1600,
                    1800
                };

                _first.Labels = labels;
                _first.Units = "°F";

            }

            _first.MinorTickCount = 1;
            _first.CircularGaugeType = CircularGaugeType.CatalystTemperatrueB1S1;
            _first.BackgroundColor = _color;
            _first.BackgroundType = _backgroundType;
            _first.Description = "SPD";
            // The enum is converted through its numeric value, so a zero-valued member gives false
            // and any other member gives true.
            _first.DisplayDigitalValue = Convert.ToBoolean(_displayDigitalValue);
            _first.DrawSighter = _drawSighter;
            // Both gauges share this one handler, which reads the gauge type from the event args
            // rather than from the sender.
            _first.FullScreenRequestReceived += First_FullScreenRequestReceived;
            _first.GaugeAnimationSpeed = _gaugeAnimationSpeed;

            // Init is called after every property is assigned, so the gauge starts from the
            // finished configuration.
            _first.Init();
        }

        void CreateTheSecond()
        {
            bool isMetric = RegionInfo.CurrentRegion.IsMetric;

            if(isMetric)
            {
                List<int> labels = new List<int>()
                {
                    0,
                    100,
                    200,
                    300,
                    400,
                    500,
                    600,
                    700,
                    800,
                    900,
                    1000
                };

                _second.Labels = labels;
                _second.Units = "°C";
            }

            else
            {

                List<int> labels = new List<int>()
                {
                    0,
                    200,
                    400,
                    600,
                    800,
                    1000,
                    1200,
                    1400,
                    1600,
                    1800
                };

                _second.Labels = labels;
                _second.Units = "°F";
            }


            _second.MinorTickCount = 1;
            _second.CircularGaugeType = CircularGaugeType.CatalystTemperatrueB1S2;
            _second.BackgroundColor = _color;
            _second.BackgroundType = _backgroundType;
            _second.Description = "ENG RUN";

            _second.DisplayDigitalValue = Convert.ToBoolean(_displayDigitalValue);

            _second.DrawSighter = _drawSighter;
            // The same full-screen handler as the first gauge, so either gauge opens the
            // full-screen view of its own type.
            _second.FullScreenRequestReceived += First_FullScreenRequestReceived;
            _second.GaugeAnimationSpeed = _gaugeAnimationSpeed;
            _second.Init();
        }

        /// <summary>
        /// The extras carry the gauge type from the event and the page's theme and display mode,
        /// each cast to int.
        /// </summary>
        void First_FullScreenRequestReceived(object sender, FullScreenRequestEventArgs e)
        {
            Intent intent = new Intent(Activity, typeof(FullScreenGaugeActivity));

            intent.PutExtra(ResourceStrings.Lookup(13797), (int)e.CircularGaugeType);
            intent.PutExtra(ResourceStrings.Lookup(13781), (int)_backgroundType);
            intent.PutExtra(ResourceStrings.Lookup(13631), (int)_displayDigitalValue);

            StartActivity(intent);
        }

        internal void SubscribeToSensorData()
        {
            // Only the One layout has gauges to update, so the handler is attached only in that
            // case.
            if(_gaugeId == GaugeNumber.One)
                App.Current.OBDService.OBDInterpreter.TimeoutOccurred3 += OBDInterpreter_SensorUpdated;
        }

        internal void UnsubscribeFromSensorData()
        {
            if(_gaugeId == GaugeNumber.One)
                App.Current.OBDService.OBDInterpreter.TimeoutOccurred3 -= OBDInterpreter_SensorUpdated;
        }

        void OBDInterpreter_SensorUpdated(object sender, SensorEventArgs Reading)
        {

            // Readings for x3D and x3F stop here, before the routing below.
            if(Reading.Sensor == OBDIIAndroid.Sensor.x3D || Reading.Sensor == OBDIIAndroid.Sensor.x3F)
            {
                return;
            }

            // An x3C reading updates the first gauge and returns, so it never reaches the second
            // gauge's branch.
            if(Reading.Sensor == OBDIIAndroid.Sensor.x3C || Reading.Sensor == OBDIIAndroid.Sensor.x3D)
            {
                if(Reading.Sensor == OBDIIAndroid.Sensor.x3C)
                {
                    _first.Description = "SPD/TST";
                }
                else if(Reading.Sensor == OBDIIAndroid.Sensor.x3D)
                {
                    _first.Description = "SPD" + ResourceStrings.Lookup(8355);
                }

                // With Normal speed the value is assigned directly through GaugeValue; any other
                // speed goes through UpdateValue. The LocalTemperature double is narrowed to float
                // either way.
                if (_gaugeAnimationSpeed == GaugeAnimationSpeed.Normal)
                    _first.GaugeValue = (float)Reading.LocalTemperature;
                else
                    _first.UpdateValue((float)Reading.LocalTemperature);

                return;
            }

            // Among the sensors that get this far, only x3E reaches the second gauge; every other
            // reading returns without changing anything.
            if(Reading.Sensor == OBDIIAndroid.Sensor.x3E)
            {
                _second.Description = "ENG RUN/SPD";
            }
            else if(Reading.Sensor == OBDIIAndroid.Sensor.x3F)
            {
                _second.Description = "ENG RUN/COO";
            }
            else
            {
                return;
            }

           
            // Same two update paths as for the first gauge, chosen by the same animation speed.
            if (_gaugeAnimationSpeed == GaugeAnimationSpeed.Normal)
                _second.GaugeValue = (float)Reading.LocalTemperature;
            else
                _second.UpdateValue((float)Reading.LocalTemperature);
        }
    }
}
