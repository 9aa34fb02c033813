/*
 * Shows two circular gauges, fuel rail pressure and fuel level, inside a parent GaugeFragment and
 * feeds them live readings from the OBD interpreter. Create stores the theme in a static field,
 * and OnCreateView reads animation speed, digital-value mode and gauge count from the parent
 * before building and configuring both gauges. OnResume subscribes the two value handlers to
 * interpreter events and OnPause removes them, so updates arrive only while the fragment is
 * resumed. When either gauge raises a full-screen request, FullScreenGaugeActivity is started with
 * the display mode, gauge type and background type as integer extras.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Newtonsoft.Json;
using Android.Views;
using Android.OS;
using Android.Util;
using Android.App;
using Android.Accounts;
using Android.Provider;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content;
using Android.Support.V4.App;
using Android.Content.Res;

using com.cynotec.OBDIIAndroid;
using SkiaSharp;

namespace com.cynotec.OBDNow
{
  class GaugeFragment10 : Android.Support.V4.App.Fragment
  {
    readonly string Tag = ResourceStrings.Lookup(8866);
    /// <summary>
    /// Static, so every instance shares it; each Create call overwrites it, and the latest theme
    /// applies to any instance whose view is built afterwards.
    /// </summary>
    static BackgroundType _BackgroundType;
    CircularGauge _CircularGauge;
    CircularGauge _CircularGauge2;
    SKColor _BackgroundColor;
    bool _DrawSighter;
    GaugeNumber _GaugeNumber;
    GaugeAnimationSpeed _GaugeAnimationSpeed;
    CircularGaugeDisplayDigitalValue _CircularGaugeDisplayDigitalValue;

    internal static GaugeFragment10 Create(int gaugenumber)
    {
      GaugeFragment10 fragment = new GaugeFragment10();
      Bundle args = new Bundle();

      args.PutInt(ResourceStrings.Lookup(15606), gaugenumber);
      fragment.Arguments = args;

      _BackgroundType = GaugeFragment.ThemeType;
      return (fragment);
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);
    }

    public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      View rootview = null;
      Log.Verbose(Tag, ResourceStrings.Lookup(8563));

      // The cast requires this fragment to be hosted as a child of a GaugeFragment; with no parent
      // or another parent type it throws.
      _GaugeAnimationSpeed = ((GaugeFragment)ParentFragment).AnimationSpeed;
      var view = base.OnCreateView(inflater, container, savedInstanceState);

      _CircularGaugeDisplayDigitalValue = ((GaugeFragment)ParentFragment).DigitalValueMode;

      _GaugeNumber = ((GaugeFragment)ParentFragment).GaugeCount;
      // Only GaugeOne inflates a layout; for any other count rootview stays null, no gauges are
      // set up, and OnCreateView returns null.
      if (_GaugeNumber == GaugeNumber.GaugeOne)
      {
        rootview = inflater.Inflate(Resource.Layout.circular_gauge, container, false);
      }

      // If the theme matches none of the three branches, _BackgroundColor keeps its default struct
      // value.
      if (_BackgroundType == BackgroundType.CarbonFibre)
      {
        _BackgroundColor = SKColors.Transparent;
      }
      else if (_BackgroundType == BackgroundType.Dark)
      {
        _BackgroundColor = SKColor.Parse(ResourceStrings.Lookup(13819));
      }
      else if (_BackgroundType == BackgroundType.Light)
      {
        _BackgroundColor = SKColor.Parse(Resources.GetString(Resource.String.backgroundgaugesdefaultcolor));
      }

      // Runs after the colour branches because both setup methods copy _BackgroundColor into the
      // gauges.
      if (_GaugeNumber == GaugeNumber.GaugeOne)
      {
        _CircularGauge = rootview.FindViewById<CircularGauge>(Resource.Id.CircularGauge1);
        _CircularGauge2 = rootview.FindViewById<CircularGauge>(Resource.Id.CircularGauge2);
        SetupFuelRailPressureGauge();
        SetupFuelLevelGauge();
      }

      return rootview;
    }

    public override void OnResume()
    {
      base.OnResume();
      Log.Verbose(Tag, ResourceStrings.Lookup(8518));
      SubscribeToObdEvents();
    }

    public override void OnPause()
    {
      base.OnPause();
      Log.Verbose(Tag, ResourceStrings.Lookup(13108));
      UnsubscribeFromObdEvents();
    }

    public override void OnDestroyView()
    {
      if (_CircularGauge != null) _CircularGauge.Dispose();
      base.OnDestroyView();
    }

    public override void OnDestroy()
    {
      if (_CircularGauge != null) _CircularGauge.Dispose();
      base.OnDestroy();
    }

    void SetupFuelRailPressureGauge()
    {
      // The region decides the scale: metric gets labels 0 to 700, otherwise 0 to 100, each with
      // its own units and number format.
      if (System.Globalization.RegionInfo.CurrentRegion.IsMetric)
      {
        _CircularGauge.Labels = new List<int> { 0, 100, 200, 300, 400, 500, 600, 700 };
        _CircularGauge.Units = ResourceStrings.Lookup(9614);
        _CircularGauge.StringFormat = ResourceStrings.Lookup(13965);
      }
      else
      {
        _CircularGauge.Labels = new List<int> { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };
        _CircularGauge.Units = ResourceStrings.Lookup(9699);
        _CircularGauge.StringFormat = ResourceStrings.Lookup(14951);
      }

      _CircularGauge.DescriptionExtra = ResourceStrings.Lookup(14888);
      _CircularGauge.CircularGaugeType = CircularGaugeType.FuelRailPressure;
      _CircularGauge.BackgroundColor = _BackgroundColor;
      _CircularGauge.BackgroundType = _BackgroundType;
      _CircularGauge.MinorTickCount = 1;
      _CircularGauge.Description = ResourceStrings.Lookup(9848);
      // Convert.ToBoolean on the enum tests its underlying value, so a zero member gives false and
      // any nonzero member gives true.
      _CircularGauge.DisplayDigitalValue = Convert.ToBoolean(_CircularGaugeDisplayDigitalValue);
      _CircularGauge.Multiplier = 1000.0F;
      _CircularGauge.DrawSighter = _DrawSighter;
      _CircularGauge.FullScreenRequestReceived += RequestFullScreen;
      _CircularGauge.GaugeAnimationSpeed = _GaugeAnimationSpeed;
      // Init is called only after every property and the event handler are assigned.
      _CircularGauge.Init();
    }

    void SetupFuelLevelGauge()
    {
      _CircularGauge2.CircularGaugeType = CircularGaugeType.FuelLevel;
      _CircularGauge2.Labels = new List<int> { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };
      _CircularGauge2.Description = ResourceStrings.Lookup(9813);
      _CircularGauge2.Units = ResourceStrings.Lookup(14927);
      _CircularGauge2.BackgroundColor = _BackgroundColor;
      _CircularGauge2.BackgroundType = _BackgroundType;
      _CircularGauge2.FullScreenRequestReceived += RequestFullScreen;
      _CircularGauge2.GaugeAnimationSpeed = _GaugeAnimationSpeed;
      _CircularGauge2.MinorTickCount = 1;

      _CircularGauge2.DrawSighter = _DrawSighter;

      _CircularGauge2.DisplayDigitalValue = Convert.ToBoolean(_CircularGaugeDisplayDigitalValue);

      _CircularGauge2.Init();
    }

    void RequestFullScreen(object sender, FullScreenRequestEventArgs e)
    {
      Intent intent = new Intent(Activity, typeof(FullScreenGaugeActivity));
      // Enums are sent as ints, so the receiving activity must cast them back to the same enum
      // types.
      intent.PutExtra(ResourceStrings.Lookup(13631), (int)_CircularGaugeDisplayDigitalValue);
      intent.PutExtra(ResourceStrings.Lookup(13797), (int)e.CircularGaugeType);
      intent.PutExtra(ResourceStrings.Lookup(13781), (int)_BackgroundType);
      StartActivity(intent);
    }

    internal void SubscribeToObdEvents()
    {
      // Both subscribe and unsubscribe test the same _GaugeNumber, set in OnCreateView before
      // OnResume, so every += has a matching -=.
      if (_GaugeNumber == GaugeNumber.GaugeOne)
      {
        App.Current.OBDService.OBDInterpreter.ProgressChanged3 += OnPrimaryValueReceived;
        App.Current.OBDService.OBDInterpreter.DataReceived4 += OnFuelLevelReceived;
      }
    }

    internal void UnsubscribeFromObdEvents()
    {
      if (_GaugeNumber == GaugeNumber.GaugeOne)
      {
        App.Current.OBDService.OBDInterpreter.ProgressChanged3 -= OnPrimaryValueReceived;
        App.Current.OBDService.OBDInterpreter.DataReceived4 -= OnFuelLevelReceived;
      }
    }
    /// <summary>
    /// Updates the circular gauge value.
    /// </summary>
    public void OnPrimaryValueReceived(object sender, FuelRailPressureData args)
    {
      // With no animation the value is set directly; otherwise it goes through UpdateValue, which
      // has the configured GaugeAnimationSpeed. The pressure is divided by 1000, so 350000 becomes
      // 350, within the metric 0 to 700 labels.
      if (_GaugeAnimationSpeed == GaugeAnimationSpeed.None)
      {
        _CircularGauge.GaugeValue = (float)args.PressureForRegion / 1000.0F;
      }
      else
      {
        _CircularGauge.UpdateValue((float)args.PressureForRegion / 1000.0F);
      }
    }

    private void OnFuelLevelReceived(object sender, FuelLevelData args)
    {
      if (_GaugeAnimationSpeed == GaugeAnimationSpeed.None)
      {
        // The percentage is passed unscaled, matching the 0 to 100 labels set in
        // SetupFuelLevelGauge.
        _CircularGauge2.GaugeValue = (float)args.Percent;
      }
      else
      {
        _CircularGauge2.UpdateValue((float)args.Percent);
      }
    }
  }
}
