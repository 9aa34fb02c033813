/*
 * Shows two circular percentage gauges, demanded torque and actual torque, and feeds them from
 * events raised by the OBD interpreter. Create stores the page position in the arguments bundle
 * and copies the parent's theme into a static field. OnCreateView reads gauge count, animation
 * speed and digital-value mode from the parent GaugeFragment, picks a background colour, and
 * configures both gauges only for FirstGauge. OnResume and OnPause attach and detach the value
 * handlers, relying on gaugeNumber set earlier in OnCreateView. A full-screen request from either
 * gauge launches FullScreenGaugeActivity with the display settings.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using com.cynotec.OBDIIAndroid;
using System;
using System.Collections.Generic;
using System.Text;

namespace com.cynotec.OBDNow
{
    /// <summary>
    /// GaugeFragment6
    /// </summary>
    class GaugeFragment6 : Fragment
    {
        #region Members

        private readonly string TAG = typeof(GaugeFragment6).FullName;
        /// <summary>
        /// Static, so it is shared by every instance and each call to Create overwrites it for all
        /// of them; an instance recreated by the system without Create keeps whatever value was
        /// last stored.
        /// </summary>
        static BackgroundType _backgroundType;
        private CircularGauge RPMGauge;
        private CircularGauge BoostGauge;
        private SkiaSharp.SKColor backgroundColor;
        private bool drawSighter;
        /// <summary>
        /// Copied from the parent in OnCreateView; the same FirstGauge test gates inflation, gauge
        /// setup, subscribing and unsubscribing, so the last two stay paired.
        /// </summary>
        private GaugeNumber gaugeNumber;
        /// <summary>
        /// Chooses in the value handlers between setting the gauge value directly and animating to
        /// it.
        /// </summary>
        private GaugeAnimationSpeed _gaugeAnimationSpeed;

        /// <summary>
        /// Determines whether to display the digital value.
        /// </summary>
        private CircularGaugeDisplayDigitalValue _displayDigitalValue;

        #endregion Members

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="GaugeFragment6" /> class.
        /// </summary>
        public GaugeFragment6()
        {
        }

        /// <summary>
        /// Returns a new instance of GaugeFragment6.
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        internal static GaugeFragment6 Create(int position)
        {
            var frag = new GaugeFragment6();
            var args = new Bundle();
            // Stored in the Arguments bundle rather than a field, so the position survives the
            // system recreating the fragment.
            args.PutInt("position", position);
            frag.Arguments = args;
            _backgroundType = GaugeFragment.ThemeType;
            return frag;
        }

        #endregion Constructors

        #region OnCreate

        /// <summary>
        /// OnCreate.
        /// </summary>
        /// <param name="savedInstanceState"></param>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        #endregion OnCreate

        #region OnCreateView
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Stays null unless the gauge count is FirstGauge, in which case null is returned and
            // the fragment shows no layout.
            View view = null;

            base.OnCreateView(inflater, container, savedInstanceState);
            Log.Verbose(TAG, "Entered OnCreateView()");

            // The parent must be a GaugeFragment; any other parent makes these casts throw.
            gaugeNumber = ((GaugeFragment)this.ParentFragment).GaugeCount;
            _gaugeAnimationSpeed = ((GaugeFragment)this.ParentFragment).AnimationSpeed;
            _displayDigitalValue = ((GaugeFragment)this.ParentFragment).DigitalValueMode;

            if (gaugeNumber == GaugeNumber.FirstGauge)
            {
                //Inflate our view using the layout file for this fragment
                //And then return it so that it can be displayed.
                view = inflater.Inflate(Resource.Layout.DigitalGauges, container, false);
            }

            // Computed before the gauges are created, because both Create methods copy
            // backgroundColor into their gauge.
            if (_backgroundType == BackgroundType.CarbonFibre)
            {
                backgroundColor = SkiaSharp.SKColors.Transparent;
            } else if(_backgroundType == BackgroundType.Dark)
            {
                // The dark theme uses a fixed hex colour instead of a resource.
                backgroundColor = SkiaSharp.SKColor.Parse("#131c2a");
            } else if (_backgroundType == BackgroundType.Light)
            {
                // The light theme's colour resource is read as a string and parsed into a
                // SkiaSharp colour.
                backgroundColor = SkiaSharp.SKColor.Parse(this.Resources.GetString(Resource.Color.lightgreyColor));
            }

            if (gaugeNumber == GaugeNumber.FirstGauge)
            {
                // Safe only inside this FirstGauge test, since view is inflated under the same
                // condition.
                this.RPMGauge = view.FindViewById<CircularGauge>(Resource.Id.circular1);
                this.BoostGauge = view.FindViewById<CircularGauge>(Resource.Id.circular2);
                CreateDemandedTorque();
                CreateActualTorque();
            }

            return view;
        }
        #endregion OnCreateView

        #region OnResume

        /// <summary>
        /// OnResume.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            Log.Verbose(TAG, "Entered OnResume()");

            SubscribeToInterpreter();
        }

        #endregion OnResume

        #region OnPause

        /// <summary>
        /// OnPause.
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();

            Log.Verbose(TAG, "Entered OnPause()");

            UnsubscribeFromInterpreter();
        }

        #endregion OnPause

        #region OnDestroyView
        /// <summary>
        /// OnDestroyView.
        /// </summary>
        public override void OnDestroyView()
        {
            // Frees the native gauge resources when the view is torn down.
            base.OnDestroyView();

            if (RPMGauge != null)
                RPMGauge.Dispose();

            if (BoostGauge != null)
                BoostGauge.Dispose();
        }
        #endregion OnDestroyView

        #region OnDestroy
        /// <summary>
        /// OnDestroy.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();

            if (RPMGauge != null)
                RPMGauge.Dispose();

            if (BoostGauge != null)
                BoostGauge.Dispose();
        }
        #endregion OnDestroy

        #region CreateGauge
        private void CreateDemandedTorque()
        {
            this.RPMGauge.CircularGaugeType = CircularGaugeType.DemandedTorque;
            // At most one decimal is shown: 42.37 displays as "42.4", and 0 displays as an empty
            // string because "#" drops zero digits.
            this.RPMGauge.StringFormat = "{0:#.#}";
            this.RPMGauge.Description = "Demanded Torque (%)";
            this.RPMGauge.Units = "%";

            this.RPMGauge.BackgroundType = _backgroundType;
            this.RPMGauge.BackgroundColor = backgroundColor;
            // The enum converts through its underlying value, so zero becomes false and any other
            // value becomes true.
            this.RPMGauge.DisplayDigitalValue = Convert.ToBoolean(_displayDigitalValue);
            this.RPMGauge.DrawSighter = drawSighter;
            // Eleven labels from 0 to 100 in steps of 10 cover the full percentage range.
            this.RPMGauge.Labels = new List<Int32>(new Int32[]
            {
                0,
                10,
                20,
                30,
                40,
                50,
                60,
                70,
                80,
                90,
                100
            });

            this.RPMGauge.MinorTickCount = 1;
            // Attached to each newly inflated gauge, so every view created gets its own
            // subscription.
            this.RPMGauge.FullScreenRequestReceived += OnFullScreenRequestReceived;
            this.RPMGauge.GaugeAnimationSpeed = _gaugeAnimationSpeed;
            // Called last, after every property it depends on has been set.
            this.RPMGauge.Init();
        }
        /// <summary>
        /// Same scale, format and settings as the demanded-torque gauge, but bound to ActualTorque.
        /// </summary>
        private void CreateActualTorque()
        {
            this.BoostGauge.CircularGaugeType = CircularGaugeType.ActualTorque;
            this.BoostGauge.StringFormat = "{0:#.#}";
            this.BoostGauge.Description = "Actual Torque (%)";
            this.BoostGauge.Units = "%";

            this.BoostGauge.BackgroundType = _backgroundType;
            this.BoostGauge.BackgroundColor = backgroundColor;
            this.BoostGauge.DisplayDigitalValue = Convert.ToBoolean(_displayDigitalValue);
            this.BoostGauge.DrawSighter = drawSighter;
            this.BoostGauge.Labels = new List<Int32>(new Int32[]
            {
                0,
                10,
                20,
                30,
                40,
                50,
                60,
                70,
                80,
                90,
                100
            });

            this.BoostGauge.MinorTickCount = 1;
            this.BoostGauge.FullScreenRequestReceived += OnFullScreenRequestReceived;
            this.BoostGauge.GaugeAnimationSpeed = _gaugeAnimationSpeed;
            this.BoostGauge.Init();
        }
        private void OnFullScreenRequestReceived(object sender, FullScreenRequestEventArgs e)
        {
            // The extras are sent as Int32 values so the receiving activity can read them back as
            // integers; e.CircularGaugeType tells it which gauge asked for full screen.
            var fullScreenIntent = new Intent(Activity, typeof(FullScreenGaugeActivity));
            fullScreenIntent.PutExtra(ResourceStrings.Lookup(13631), (Int32)_displayDigitalValue);
            fullScreenIntent.PutExtra(ResourceStrings.Lookup(13781), (Int32)_backgroundType);
            fullScreenIntent.PutExtra(ResourceStrings.Lookup(13797), (Int32)e.CircularGaugeType);
            StartActivity(fullScreenIntent);
        }
        #endregion CreateGauge

        #region Events
        internal void SubscribeToInterpreter()
        {
            // Handlers go on the interpreter owned by App.Current.OBDService; because this runs
            // from OnResume and the removal from OnPause, each resume adds exactly one handler and
            // each pause removes it.
            if (gaugeNumber == GaugeNumber.FirstGauge)
            {
                App.Current.OBDService.OBDInterpreter.TroubleCodeFound2 += OnDemandedTorqueChangedEvent;
                App.Current.OBDService.OBDInterpreter.SensorValueUpdated += OnActualTorqueChangedEvent;

            }
        }

        internal void UnsubscribeFromInterpreter()
        {
            if (gaugeNumber == GaugeNumber.FirstGauge)
            {
                App.Current.OBDService.OBDInterpreter.TroubleCodeFound2 -= OnDemandedTorqueChangedEvent;
                App.Current.OBDService.OBDInterpreter.SensorValueUpdated -= OnActualTorqueChangedEvent;

            }
        }

        private void OnDemandedTorqueChangedEvent(Object sender, CoolantKeys demandedTorqueResult)
        {
            // With animation Off the value is written straight to GaugeValue; any other speed goes
            // through UpdateValue.
            if (_gaugeAnimationSpeed == GaugeAnimationSpeed.Off)
            {
                // The event's double field is narrowed to float for the gauge, so 37.5 arrives as
                // 37.5f.
                this.RPMGauge.GaugeValue = (float)demandedTorqueResult.TemperatureValue;
            }
            else
            {
                this.RPMGauge.UpdateValue((float)demandedTorqueResult.TemperatureValue);
            }
        }
        private void OnActualTorqueChangedEvent(Object sender, ActualTorqueData actualTorqueResult)
        {
            if (_gaugeAnimationSpeed == GaugeAnimationSpeed.Off)
            {
                // Reads IntakeTemperatureValue from the ActualTorqueData payload and drives the
                // second gauge the same way as the demanded-torque handler.
                this.BoostGauge.GaugeValue = (float)actualTorqueResult.IntakeTemperatureValue;
            }
            else
            {
                this.BoostGauge.UpdateValue((float)actualTorqueResult.IntakeTemperatureValue);
            }
        }
        #endregion Events
    }
}
