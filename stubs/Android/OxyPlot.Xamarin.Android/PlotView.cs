// Stand-in for OxyPlot.Xamarin.Android: PlotView, a view showing a real OxyPlot PlotModel; the model's InvalidatePlot updates it here.
using System;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using OxyPlot;
using OxyPlot.Series;

namespace OxyPlot.Xamarin.Android
{
    public partial class PlotView : global::Android.Views.View, IPlotView
    {
        PlotModel model;

        public PlotView(Context context) : base(context)
        {
        }

        public PlotView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PlotView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public PlotView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The plot shown; a model belongs to one view at a time.</summary>
        public PlotModel Model
        {
            get => model;
            set
            {
                if (model == value)
                {
                    return;
                }
                if (model != null)
                {
                    ((IPlotModel)model).AttachPlotView(null);
                }
                model = value;
                if (model != null)
                {
                    ((IPlotModel)model).AttachPlotView(this);
                }
                InvalidatePlot(true);
            }
        }

        public PlotModel ActualModel => model;

        /// <summary>What the screen shows of the plot: its title, then each series' title, number of points and last value.</summary>
        internal override string ScreenText => model == null ? null : (string.IsNullOrEmpty(model.Title) ? "" : "\"" + model.Title + "\" ")
            + string.Join(" ", model.Series.OfType<DataPointSeries>().Select(s => "[" + s.Title + ": " + s.Points.Count + " points"
                + (s.Points.Count > 0 ? ", last " + s.Points[s.Points.Count - 1].Y.ToString(CultureInfo.InvariantCulture) : "") + "]"));

        Model IView.ActualModel => model;

        public IController ActualController => null;

        public OxyRect ClientArea => new OxyRect(0, 0, Width, Height);

        /// <summary>Updates the model (its axes and, with updateData, its series' data) and asks for the view to be drawn again.</summary>
        public void InvalidatePlot(bool updateData = true)
        {
            if (model != null)
            {
                lock (model.SyncRoot)
                {
                    ((IPlotModel)model).Update(updateData);
                }
            }
            Invalidate();
        }

        // The stand-in shows no tracker, zoom rectangle, cursor or clipboard: the IPlotView members for them do nothing.
        public void HideTracker()
        {
        }

        public void ShowTracker(TrackerHitResult trackerHitResult)
        {
        }

        public void SetClipboardText(string text)
        {
        }

        public void SetCursorType(CursorType cursorType)
        {
        }

        public void HideZoomRectangle()
        {
        }

        public void ShowZoomRectangle(OxyRect rectangle)
        {
        }
    }
}
