/*
 * Draws a round analog gauge on a SkiaSharp canvas view. The static dial (rim, face, hub, optional
 * red-line arc, tick marks, scale labels and caption texts) is rendered once into a square bitmap,
 * and each draw copies that bitmap and paints the needle and optional digital readout on top. Init
 * derives every pixel size from the smaller side of the padded view, divided into 1000 layout
 * units, then builds the paints and renders the dial; it runs from OnSizeChanged and again from
 * OnDraw whenever the bitmap has been released. Values arrive through GaugeValue, either directly
 * or from the animator UpdateValue starts, and each write clamps the value and invalidates the
 * view. What the bitmap shows changes only at the next Init, while the needle reads the current
 * range and angles on every draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Animation;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Views.Animations;
using Android.Util;
using SkiaSharp;
using SkiaSharp.Views.Android;

namespace com.cynotec.OBDNow
{
    /// <summary>
    /// Public setters mostly just store a field: dial appearance (labels, angles, captions,
    /// colours, red line, minor tick count) is baked into the background bitmap, so it only changes
    /// after Init runs again.
    /// </summary>
    public class CircularGauge : SKCanvasView
    {
        #region fields

        /// <summary>
        /// Number of layout units across the gauge. The display density
        /// is the gauge size in pixels divided by this value.
        /// </summary>
        private const int layoutSizeInUnits = 1000;

        /// <summary>
        /// Radius of the rim in layout units.
        /// </summary>
        private const float layoutWidthInUnits = 480;
        /// <summary>
        /// Width of the rim in layout units.
        /// </summary>
        private const float frame_DeltaX = 28;
        /// <summary>
        /// Length of a major tick in layout units.
        /// </summary>
        private const float frame_DeltaY = 40;
        /// <summary>
        /// Further layout units, each multiplied by displayDensity before use: minor tick length,
        /// tick stroke, gap between face edge and tick tips, gap between major tick and label, hub
        /// radius and needle base width, caption offset, caption text size, description offset,
        /// readout offset, red-line stroke and readout text size.
        /// </summary>
        private const float thickness_Axes = 14;
        private const float width_Tick = 3;
        private const float width_MinorTick = 3;
        private const float space_DashLabel = 20;
        private const float space_CenterLabel = 35;
        private const float space_LabelMarkers = 2;
        private const float space_NeedleLabels = 30;
        private const float space_Markers = 100;
        private const float space_MarkerLines = 35;
        private const float space_LabelDecription = 140;
        /// <summary>
        /// Used as the distance below the centre at which the digital readout is drawn.
        /// </summary>
        private const float needle_Height = 240;
        private const float width_Needle = 15;
        private const float textsize_Label = 50;

        /// <summary>
        /// Radius of the rim in pixels.
        /// </summary>
        private float gaugeDiameter;

        /// <summary>
        /// Centre of the padded content area in pixels; DrawNeedle translates here and the touch
        /// target is centred here.
        /// </summary>
        private int displayCenterX;
        private int displayCenterY;
        /// <summary>
        /// Square static dial, side min(displayWidth, displayHeight); null means the next OnDraw
        /// must call Init to rebuild it.
        /// </summary>
        private SKBitmap background;
        /// <summary>
        /// Offsets that centre the square bitmap in a non-square area: a 600x800 area gives
        /// frameWidth 0 and frameHeight 100.
        /// </summary>
        private float frameWidth;
        private float frameHeight;
        /// <summary>
        /// Remember the scale factor.
        /// </summary>
        private float displayDensity;

        /// <summary>
        /// MaxValue.
        /// </summary>
        private float maxValue;
        /// <summary>
        /// MinValue.
        /// </summary>
        private float minValue;

        /// <summary>
        /// Rim radius minus rim width, so at density 1 this is 480 - 28 = 452 px.
        /// </summary>
        private float faceRadius;
        /// <summary>
        /// Serves as the hub circle radius and as the full base width of the needle triangle.
        /// </summary>
        private float cutoutRectSize;
        /// <summary>
        /// Three x,y pairs of the right half of the needle, pointing up (negative y) before
        /// rotation; whiteNeedlePoints mirrors it on the left.
        /// </summary>
        private float[] cutoutPoints;
        private float[] whiteNeedlePoints;
        /// <summary>
        /// Number of minor ticks between two consecutive labels.
        /// </summary>
        private int tickCount = 0;
        /// <summary>
        /// Placeholder sizes used until OnSizeChanged supplies the real padded size.
        /// </summary>
        private int displayWidth = 320;
        private int displayHeight = 480;
        /// <summary>
        /// Vertical distance from the centre at which Units is drawn below and DescriptionExtra
        /// above.
        /// </summary>
        private float textCentreX;
        private float textLabelDescriptionSize;
        private float needlePointHeight;
        private SKColor backgroundColor;
        private BackgroundType backgroundType;
        /// <summary>
        /// Scale labels; the first entry sets minValue and the last sets maxValue.
        /// </summary>
        private List<int> gaugeScaleMarkers;
        private GaugeDirection gaugeDirection;
        private bool drawSighter;
        private bool redLine;
        private CircularGaugeType circularGaugeType;
        /// <summary>
        /// Degrees measured clockwise from the positive x axis on the y-down canvas, so 135 places
        /// the scale start at the lower left.
        /// </summary>
        private float startAngle = 135;
        private float sweepAngle = 270;
        private string tag = ResourceStrings.Lookup(13985);
        /// <summary>
        /// When minValue is negative this holds the value shifted up by |minValue|, so it ranges
        /// from 0 to maxValue + |minValue|.
        /// </summary>
        private float gaugeValue;
        private GaugeAnimationSpeed gaugeAnimationSpeed = GaugeAnimationSpeed.Slow;
        /// <summary>
        /// Unclamped, unshifted value shown by the digital readout.
        /// </summary>
        private float digitalValue;
        private bool displayDigitalValue;
        private SKPaint paintCenterMarker;
        private SKPaint paintFace;
        private SKPaint paintNeedle;
        private SKPaint paintRim;
        private SKPaint paintTicks;
        private SKPaint paintDigital;
        private SKPaint paintTextValue;
        private SKPaint paintText;
        private SKPaint paintRedLine;
        private SKShader shaderRim;
        private SKShader shaderFace;
        private SKPaint paintClip;
        /// <summary>
        /// Current value animation; StopAnimation cancels and detaches it before a new one starts.
        /// </summary>
        private ValueAnimator animator;
        private FullScreenRequestEventHandler FullScreenRequestHandler;
        /// <summary>
        /// Set by Dispose so later value writes skip Invalidate on a released view.
        /// </summary>
        private bool disposed;
        public string descriptionExtra = string.Empty;
        #endregion

        #region publicVariables
        public string Units { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string DescriptionExtra
        {
            get
            {
                return descriptionExtra;
            }
            set
            {
                descriptionExtra = value;
            }
        }
        /// <summary>
        /// Composite format string applied to DigitalValue * Multiplier for the readout.
        /// </summary>
        public string StringFormat { get; set; } = ResourceStrings.Lookup(13965);
        /// <summary>
        /// Scales only the digital readout; the needle uses the raw value.
        /// </summary>
        public float Multiplier { get; set; } = 1;
        public int MinorTickCount
        {
            set
            {
                tickCount = value;
            }
        }
        /// <summary>
        /// Gets or sets the gauge value to display. Set values are kept
        /// within MinValue to MaxValue.
        /// </summary>
        /// <value>The gauge value.</value>
        public float GaugeValue
		{
            get
			{
                return gaugeValue;
			}
            set
            {
                // Captured before clamping, so the readout can show values outside the scale; if
                // the readout is off, digitalValue is left as it was.
                if (displayDigitalValue)
                    digitalValue = value;

                // Negative ranges are shifted to start at zero, e.g. labels -20..40 give the range
                // 0..60: a value of 10 is stored as 30, -30 becomes -10 and clamps to 0, 50
                // becomes 70 and clamps to 60.
                if (minValue < 0)
                {
                    value += System.Math.Abs(minValue);

                    if (value >= maxValue + System.Math.Abs(minValue))
                        value = maxValue + System.Math.Abs(minValue);

                    if (value <= minValue + System.Math.Abs(minValue))
                        value = minValue + System.Math.Abs(minValue);
                }
                else
                {
                    if (value >= maxValue)
                        value = maxValue;

                    if (value <= minValue)
                        value = minValue;
                }

                // The getter therefore returns the shifted value for negative ranges, not the
                // value passed in.
                gaugeValue = value;
                tempValue = value;

                // Invalidate on a released Java peer can throw, so writes after Dispose, or racing
                // with it, are skipped or swallowed.
                if (!disposed)
                {
                    try
                    {
                        Invalidate();
                    }
                    catch (ObjectDisposedException)
                    {
                        // The view has already been released.
                    }
                }
            }
		}

        /// <summary>
        /// Read only when Init erases the new background bitmap.
        /// </summary>
        public SKColor BackgroundColor { set => backgroundColor = value; }
        public BackgroundType BackgroundType { set => backgroundType = value; }

        /// <summary>
        /// The list needs at least one entry, since the setter indexes both its last and its first
        /// element; the needle range updates at once, the drawn labels at the next Init.
        /// </summary>
        public List<int> Labels
        {
            set
            {
                gaugeScaleMarkers = value;

                maxValue = gaugeScaleMarkers[gaugeScaleMarkers.Count - 1];
                minValue = gaugeScaleMarkers[0];
            }
        }

        /// <summary>
        /// Gets or sets the angle that the gauge sweeps. Default is 270 degrees.
        /// </summary>
        /// <value>The sweep angle.</value>
        public float SweepAngle
        {
            set
            {
                sweepAngle = value;
            }
        }

        /// <summary>
        /// Gets or sets the starting angle of the gauge. Default is 135 degrees.
        /// </summary>
        /// <value>The value of the starting angle.</value>
        public float StartAngle
        {
            set
            {
                startAngle = value;
            }
        }
        #endregion

        /// <summary>
        /// Angle at which the first scale label is placed for the current start angle.
        /// </summary>
        private float PrivateStartAngle
        {
            // Maps the supported start angles to the angle where the label loop begins; any start
            // angle not listed yields 0, the positive x axis.
            get
            {
                float d = 0;

                if(startAngle == 135)
                    d = 135;

                if (startAngle == 180)
                    d = 90;

                if (startAngle == 225)
                    d = 45;

                if (startAngle == 45)
                    d = 225;

                return d;
            }
        }

        /// <summary>
        /// Start angle of the red-line arc for each supported start angle; unlisted angles,
        /// including 180, give 0.
        /// </summary>
        private float PrivateEndAngle
        {
            get
            {
                float d = 0;

                if (startAngle == 135)
                    d = -5;

                if (startAngle == 225)
                    d = -95;

                if (startAngle == 45)
                    d = -135;

                return d;
            }
        }

        /// <summary>
        /// Gauge display direction.
        /// </summary>
        public GaugeDirection GaugeDirection
        {
            get
            {
                return gaugeDirection;
            }
            set
            {
                gaugeDirection = value;
            }
        }

        /// <summary>
        /// Draws guide frames on the dial.
        /// </summary>
        public bool DrawSighter
        {
            set
            {
                drawSighter = value;
            }
        }

        public bool RedLine
        {
            set
            {
                redLine = value;
            }
        }

        public CircularGaugeType CircularGaugeType
        {
            get
            {
                return circularGaugeType;
            }

            set
            {
                circularGaugeType = value;
            }
        }

        /// <summary>
        /// Gets or sets the gauge animation speed.
        /// </summary>
        /// <value>The gauge animation speed.</value>
        public GaugeAnimationSpeed GaugeAnimationSpeed
        {
            get { return gaugeAnimationSpeed; }
            set { gaugeAnimationSpeed = value; }
        }
        /// <summary>
        /// Animation length in milliseconds: 400 for Slow, 200 for any other speed.
        /// </summary>
        private long AnimateDuration
        {
            get{ return gaugeAnimationSpeed == GaugeAnimationSpeed.Slow ? 400 : 200;}
        }
        public float DigitalValue { get => digitalValue; }
        public bool DisplayDigitalValue
		{
            get => displayDigitalValue;
            set => displayDigitalValue = value;
		}

        #region constr

        public CircularGauge(Context context) : base(context)
        {
        }

        /// <summary>
        /// Only this constructor sets IgnorePixelScaling; the others keep the base view's default.
        /// </summary>
        public CircularGauge(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            IgnorePixelScaling = false;
        }

        public CircularGauge(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected CircularGauge(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #endregion

        /// <summary>
        /// Rebuilds all size-dependent state, the paints and the dial bitmap from displayWidth and
        /// displayHeight; it must run after those are known and before any draw.
        /// </summary>
        public void Init()
        {
            // The dial is square, so the smaller side sets the scale: a 600x800 area gives density
            // 0.6, rim radius 288, face radius 271.2 and hub radius 18.
            float width = System.Math.Min(displayWidth, displayHeight);

            // Calculate scale ratio.
            displayDensity = width / layoutSizeInUnits;

            // Half the leftover space on each axis, used by OnDraw to centre the bitmap.
            frameHeight = (displayHeight - width) / 2;
            frameWidth = (displayWidth - width) / 2;

            displayCenterX = displayWidth / 2;
            displayCenterY = displayHeight / 2;

            gaugeDiameter = layoutWidthInUnits * displayDensity;

            faceRadius = gaugeDiameter - frame_DeltaX * displayDensity;

            cutoutRectSize = space_NeedleLabels * displayDensity;

            textCentreX = space_Markers * displayDensity;

            textLabelDescriptionSize = space_LabelDecription * displayDensity;

            needlePointHeight = needle_Height * displayDensity;

            disposed = false;

            // Right half of the needle: hub centre, half the base width to the right, and a tip at
            // 88% of the face radius above the centre.
            cutoutPoints = new float[6];
            cutoutPoints[0] = 0;
            cutoutPoints[1] = 0;
            cutoutPoints[2] = 0 + cutoutRectSize / 2;
            cutoutPoints[3] = 0;
            cutoutPoints[4] = 0;
            cutoutPoints[5] = 0 - (faceRadius - faceRadius * 0.12f);

            whiteNeedlePoints = new float[6];
            whiteNeedlePoints[0] = 0;
            whiteNeedlePoints[1] = 0;
            whiteNeedlePoints[2] = 0 - cutoutRectSize / 2;
            whiteNeedlePoints[3] = 0;
            whiteNeedlePoints[4] = 0;
            whiteNeedlePoints[5] = 0 - (faceRadius - faceRadius * 0.12f);

            // ============
            SKColor rimStartColor = SKColor.Parse(ResourceStrings.Lookup(13980));
            SKColor rimEndColor = SKColor.Parse(ResourceStrings.Lookup(13970));

            // The gradient runs in the dial's translated coordinates from the centre to the rim's
            // right edge; Clamp paints everything left of centre in the start colour.
            shaderRim = SKShader.CreateLinearGradient(new SKPoint(0, 0), new SKPoint(gaugeDiameter, 0),
                new SKColor[] { rimStartColor, rimEndColor }, null, SKShaderTileMode.Clamp);

            SKColor faceStartColor = SKColor.Parse(ResourceStrings.Lookup(13980));
            SKColor faceEndColor = SKColor.Parse(ResourceStrings.Lookup(13958));

            // Vertical gradient from the centre down to the bottom of the face, clamped above the
            // centre.
            shaderFace = SKShader.CreateLinearGradient(new SKPoint(0, 0), new SKPoint(0, faceRadius),
                new SKColor[] { faceStartColor, faceEndColor }, null, SKShaderTileMode.Clamp);

            // ==================
            paintFace = new SKPaint
            {
                IsAntialias = true,
                Shader = shaderFace,
                Style = SKPaintStyle.StrokeAndFill,
            };

            paintRim = new SKPaint
            {
                IsAntialias = true,
                Shader = shaderRim,
                Style = SKPaintStyle.StrokeAndFill,
            };

            paintCenterMarker = new SKPaint
            {
                Color = SKColor.Parse(Resources.GetString(Resource.Color.red)),
                IsAntialias = true,
            };

            // ===============
            paintTicks = new SKPaint
            {
                Color = SKColors.White,
                IsAntialias = true,
                StrokeWidth = width_Tick * displayDensity,
            };


            // ======================
            paintText = new SKPaint
            {
                Color = SKColors.White,
                IsAntialias = true,
                TextSize = space_MarkerLines * displayDensity,
                StrokeWidth = 1,
            };

            paintTextValue = new SKPaint
            {
                Color = SKColors.White,
                IsAntialias = true,
                TextSize = space_MarkerLines * displayDensity,
                StrokeWidth = 1,
            };

            paintNeedle = new SKPaint
            {
                Color = SKColors.White,
                IsAntialias = true,
                Style = SKPaintStyle.Fill
            };

            paintRedLine = new SKPaint
            {
                Color = SKColors.IndianRed,
                IsAntialias = true,
                StrokeWidth = width_Needle * displayDensity,
                Style = SKPaintStyle.Stroke
            };

            paintClip = new SKPaint
            {
                Color = SKColors.IndianRed,
                IsAntialias = true,
                StrokeWidth = 3,
                Style = SKPaintStyle.Stroke
            };

            // Unlike most paints built here, this one is not disposed by DrawFrame, because
            // DrawNeedle uses it on every draw.
            paintDigital = new SKPaint
            {
                IsAntialias = true,
                Color = SKColors.White,
                TextSize = textsize_Label * displayDensity,
            };

            // Frees any previous bitmap before allocating one for the new size.
            ReleaseResources();

            background = new SKBitmap((int)width, (int)width, SKColorType.Rgba8888, SKAlphaType.Premul);

            background.Erase(backgroundColor);

            var canvas = new SKCanvas(background);

            // DrawFrame disposes most paints and both shaders when it finishes, so it has to be
            // the last step of Init and can run only once per Init.
            DrawFrame(canvas);
        }

        /// <summary>
        /// Renders the static dial onto the bitmap canvas with the origin moved to its centre; at
        /// the end it disposes the paints it used.
        /// </summary>
        private void DrawFrame(SKCanvas canvas)
        {
            float majorTickLength = frame_DeltaY * displayDensity;
            float minorTickLength = thickness_Axes * displayDensity;
            float tickOffset = space_DashLabel * displayDensity;
            float labelSpacing = space_LabelMarkers * displayDensity;

            // Debug guide: outlines the bitmap bounds when DrawSighter is on.
            if (drawSighter)
                canvas.DrawRect(new SKRect(0, 0, canvas.LocalClipBounds.Right - 1, canvas.LocalClipBounds.Bottom - 1), paintClip);

            // The bitmap is square, so its width/2 is both centre coordinates.
            SKRect bounds = canvas.LocalClipBounds;
            float centre = bounds.Width / 2;
            canvas.Translate(centre, centre);

            // Draw rim, face and needle hub.
            canvas.DrawCircle(0, 0, gaugeDiameter, paintRim);

            canvas.DrawCircle(0, 0, faceRadius, paintFace);

            // Hub circle drawn with the needle paint.
            canvas.DrawCircle(0, 0, cutoutRectSize, paintNeedle);

            if(redLine==true)
            {
                // Pulls the arc in by the tick gap plus half the stroke, so its outer edge sits at
                // the same radius as the outer ends of the ticks.
                float arcRadius = faceRadius - (tickOffset + paintRedLine.StrokeWidth / 2);
                // Fixed arc length in degrees; it does not depend on the sweep or the labels.
                float arcSweep = 50.25f;

                if (drawSighter)
                    canvas.DrawRect(new SKRect(0 - arcRadius, 0 - arcRadius, arcRadius, arcRadius), paintClip);

                SKPath path = new SKPath();

                try
                {
                    // With start angle 135 the arc runs from -5 to 45.25 degrees, covering the end
                    // of the scale, which lies at 135 + 270 = 405, or 45 degrees.
                    path.AddArc(new SKRect(0 - arcRadius, 0 - arcRadius,
                    arcRadius, arcRadius), PrivateEndAngle, arcSweep);
                canvas.DrawPath(path, paintRedLine);
                }
                finally
                {
                    if (path != null)
                        ((IDisposable)path).Dispose();
                }
            }

            // Each caption is centred on the vertical axis: its measured width shifts it left by
            // half.
            var tmpWidth = 0f;
            var tmpHeight = 0f;
            SKRect temp;

            temp = new SKRect();
            paintTextValue.MeasureText(Units, ref temp);
            tmpWidth = (temp.Right - temp.Left);
            // Top minus bottom is negative, so subtracting half of it moves the baseline down and
            // centres the text vertically on the target y.
            tmpHeight = (temp.Top - temp.Bottom);
            canvas.DrawText(Units, 0 - tmpWidth / 2, 0 + textCentreX - tmpHeight / 2, paintTextValue);

            if (!string.IsNullOrEmpty(Description))
            {
                temp = new SKRect();
                paintTextValue.MeasureText(Description, ref temp);
                tmpWidth = (temp.Right - temp.Left);
                tmpHeight = (temp.Top - temp.Bottom);
                canvas.DrawText(Description, 0 - tmpWidth / 2, 0 + textLabelDescriptionSize - tmpHeight / 2, paintTextValue);
            }

            if (!string.IsNullOrEmpty(descriptionExtra))
            {
                temp = new SKRect();
                paintTextValue.MeasureText(descriptionExtra, ref temp);
                tmpWidth = (temp.Right - temp.Left);
                tmpHeight = (temp.Top - temp.Bottom);
                // DescriptionExtra is placed the same distance above the centre as Units is below
                // it.
                canvas.DrawText(descriptionExtra, 0 - tmpWidth / 2, 0 - textCentreX - tmpHeight / 2, paintTextValue);
            }

            // Radius of the outer ends of every tick.
            float m = faceRadius - tickOffset;

            // Save the canvas transformation before drawing the Ticks and Labels
            canvas.Save();
            // Rotate back to the start angle.
            canvas.RotateDegrees(0 - startAngle);

            int c = 0;

            if (gaugeScaleMarkers != null)
            {
                // Angle between adjacent ticks: 9 labels, 4 minor ticks and a 270 sweep give 270 /
                // 8 / 5 = 6.75 degrees and 41 ticks; a single label gives an infinite step, so
                // only one tick is drawn.
                float ticksAngle = sweepAngle / (gaugeScaleMarkers.Count -1) / (tickCount + 1);

                // The extra degree lets the final tick through despite rounding in the repeated
                // float additions.
                float angleLimit = 0 - startAngle + sweepAngle + 1;

                // The loop variable only counts steps; the rotation at the end of each pass
                // positions the next tick.
                for (float angle = 0 - startAngle; angle <= angleLimit; angle += ticksAngle)
                {
                    // c is 0 at every (tickCount + 1)th tick, which draws a major tick, so with 4
                    // minor ticks ticks 0, 5, 10 and so on are long and line up with the labels.
                    if (c == 0)
                    {
                        canvas.DrawLine(0, 0 - m, 0,
                        0 - (m - majorTickLength), paintTicks);
                        c += 1;
                    }
                    else
                    {
                        canvas.DrawLine(0, 0 - m, 0,
                        0 - (m - minorTickLength), paintTicks);
                        c += 1;
                    }

                    // Resets the cycle so the next tick is major again.
                    if (c == (tickCount+ 1))
                        c = 0;

                    canvas.RotateDegrees(ticksAngle);
                }
            }

            // Restore the canvas transformation to its original state prior to drawing the Ticks and Labels.
            canvas.Restore();

            if (gaugeScaleMarkers != null)
            {
                // Labels are pulled inward by the average label width so wider numbers stay clear
                // of the major ticks.
                float markerHeight = textWidth();

                // Degrees between labels: 270 / (9 - 1) = 33.75, giving 9 positions from 135 to
                // 405.
                float distanceBetweenMarkers = sweepAngle / (gaugeScaleMarkers.Count - 1);

                float limit;

                // For the supported start angles other than 180 both limits are equal; the guards
                // on yy below stop the text once the list is used up.
                if (gaugeDirection == GaugeDirection.Clockwise)
                    limit = startAngle + sweepAngle + 1;
                else
                    limit = PrivateStartAngle + sweepAngle + 1;

                // Clockwise reads the labels first to last; counter-clockwise reads them last to
                // first at the same positions.
                int yy = (gaugeDirection == GaugeDirection.Clockwise ? 0 : gaugeScaleMarkers.Count - 1);

                // Positions use cos and sin on the y-down canvas, so angles grow clockwise,
                // matching the tick rotation.
                for (double i = PrivateStartAngle; i <= limit; i += distanceBetweenMarkers)
                {
                    // Label radius: face radius minus tick gap, major tick, label spacing and
                    // average label width.
                    float mk = faceRadius - (tickOffset + majorTickLength + labelSpacing + markerHeight);

                    double xCoOrd = (System.Math.Cos(degressToRadiant(i)) * mk);
                    double yCoOrd = (System.Math.Sin(degressToRadiant(i)) * mk);

                    string text = string.Empty;

                    if (gaugeDirection == GaugeDirection.Clockwise)
                    {
                        // Once every label has been used, text stays empty and nothing visible is
                        // drawn for extra loop steps.
                        if (yy <= gaugeScaleMarkers.Count - 1)
                        {
                            int m1 = gaugeScaleMarkers[yy];
                            text = m1.ToString();
                            yy++;
                        }
                    }
                    else if (gaugeDirection == GaugeDirection.CounterClockwise)
                    {
                        if (yy != -1)
                        {
                            int m1 = gaugeScaleMarkers[yy];
                            text = m1.ToString();
                            yy--;
                        }
                    }

                    SKRect temp2 = new SKRect();
                    paintText.MeasureText(text, ref temp2);
                    var width2 = temp2.Right - temp2.Left;
                    var height = temp2.Top - temp2.Bottom;
                    // Centres the label on its computed point, using the same negative-height rule
                    // as the captions.
                    canvas.DrawText(text, (float)xCoOrd - width2/ 2, (float)yCoOrd - height/2, paintText);
                }
            }

            // Outlines the same centre square that OnTouchEvent treats as the full-screen tap
            // target.
            if (drawSighter)
            {
                canvas.DrawRect(new SKRect
                (-faceRadius / 4, -faceRadius / 4, faceRadius / 4, faceRadius / 4), paintClip);
            }

            // These paints and shaders are not used again until the next Init recreates them.
            paintRim.Dispose();
            paintFace.Dispose();
            paintNeedle.Dispose();
            paintTextValue.Dispose();
            paintTicks.Dispose();
            paintText.Dispose();
            paintRedLine.Dispose();
            shaderRim.Dispose();
            shaderFace.Dispose();
            paintClip.Dispose();
        }

        /// <summary>
        /// Draws the digital value and the needle.
        /// </summary>
        /// <param name="canvas"></param>
        private void DrawNeedle(SKCanvas canvas)
        {
            // Moves the origin to the centre of the content area, which is also the centre of the
            // drawn bitmap.
            canvas.Translate(displayCenterX, displayCenterY);

            if (displayDigitalValue)
            {
                SKRect bounds = new SKRect();
                // The readout uses the raw value times Multiplier, not the clamped or shifted
                // needle value.
                string format = String.Format(StringFormat, DigitalValue * Multiplier);

                paintDigital.MeasureText(format, ref bounds);
                var width = bounds.Right - bounds.Left;
                var height = bounds.Top - bounds.Bottom;

                // Drawn needlePointHeight below the centre and centred horizontally.
                canvas.DrawText(format, 0 - width / 2, 0 + needlePointHeight - height / 2, paintDigital);
            }

            float needleRotation;

            // Maps the value fraction onto the sweep and subtracts the start angle: labels 0..8000
            // with value 4000 give 0.5 * 270 - 135 = 0, straight up, and value 0 gives -135, at
            // the scale start; the shifted value for negative ranges and the subtracted positive
            // minimum give the same fraction.
            if (gaugeDirection == GaugeDirection.Clockwise)
            {
                needleRotation = (((GaugeValue - (minValue > 0 ? minValue : 0)) / (maxValue - minValue)) * sweepAngle) - startAngle;
            }
            else if (gaugeDirection == GaugeDirection.CounterClockwise)
            {
                // Runs the other way from startAngle + 180: with start 135, fraction 0 gives 315
                // and fraction 1 gives 45, so the rotation falls as the value rises.
                needleRotation = (startAngle + 180) - (((GaugeValue - (minValue > 0 ? minValue : 0)) / (maxValue - minValue)) * sweepAngle);
            }
            else { needleRotation = 0; }

            canvas.RotateDegrees(needleRotation);

            // One short-lived paint fills both halves, so they appear as a single needle.
            var lp = new SKPaint()
            {
                Color = SKColors.White,
                IsAntialias = true,
                StrokeWidth = 2,
                StrokeCap = SKStrokeCap.Round,
                Style = SKPaintStyle.StrokeAndFill
            };

            try
            {
                // Each half is a closed triangle from the hub centre to the tip, drawn in the
                // rotated canvas.
                using (var polygtonPath = new SKPath())
                {
                    polygtonPath.MoveTo(cutoutPoints[0], cutoutPoints[1]);
                    polygtonPath.LineTo(cutoutPoints[2], cutoutPoints[3]);
                    polygtonPath.LineTo(cutoutPoints[4], cutoutPoints[5]);
                    polygtonPath.Close();
                    canvas.DrawPath(polygtonPath, lp);
                }

                using (var polygtonPath = new SKPath())
                {
                    polygtonPath.MoveTo(whiteNeedlePoints[0], whiteNeedlePoints[1]);
                    polygtonPath.LineTo(whiteNeedlePoints[2], whiteNeedlePoints[3]);
                    polygtonPath.LineTo(whiteNeedlePoints[4], whiteNeedlePoints[5]);
                    polygtonPath.Close();
                    canvas.DrawPath(polygtonPath, lp);
                }
            }
            finally
            {
                lp.Dispose();
            }
        }


        protected override void OnDraw(SKSurface surface, SKImageInfo info)
        {
            base.OnDraw(surface, info);

            var canvas = surface.Canvas;
            // The bitmap is released on detach or by a previous Init, so it is rebuilt lazily here
            // before use.
            if (background == null)
                Init();
            // Draws the square dial at its centring offsets, then the needle on top.
            canvas.DrawBitmap(background, frameWidth, frameHeight);

            // Draw Needle and the Digital display.
            DrawNeedle(canvas);
        }

        protected override void OnSizeChanged(int width, int height , int oldWidth, int oldHeight)
        {
            base.OnSizeChanged(width, height, oldWidth , oldHeight);
            // Layout sizes exclude padding, so the dial fits inside the padded area.
            var p = PaddingLeft + PaddingRight;
            displayWidth = width - p;

            var pp = PaddingTop + PaddingBottom;
            displayHeight = height - pp;

            // Every size change rebuilds the bitmap and all pixel measurements.
            Init();
        }

        /// <summary>
        /// Written by the GaugeValue setter and by UpdateValue as the animation start point.
        /// </summary>
        private float tempValue;

        public override bool OnTouchEvent(MotionEvent e)
        {
            var pointerIndex = e.ActionIndex;

            var pointTouch = new SKPoint(e.GetX(pointerIndex), e.GetY(pointerIndex));

            // Inverting a pure translation amounts to subtracting the centre, giving touch
            // coordinates relative to the dial centre.
            SKMatrix translationMatrix = SKMatrix.MakeTranslation(displayCenterX, displayCenterY);
            SKMatrix translationMatrixInverted;

            // Invert the matrix to map the touch into gauge coordinates.
            translationMatrix.TryInvert(out translationMatrixInverted);

            SKPoint point = translationMatrixInverted.MapPoint(pointTouch);

            // Tap target: a square of half-side faceRadius / 4 around the centre, the same square
            // DrawSighter outlines.
            SKRect rect = new SKRect(0 - faceRadius / 4, 0 - faceRadius / 4, faceRadius / 4, faceRadius / 4);

            var action = e.ActionMasked;

            bool check = false;
            // Only a first or additional finger going down counts; moves and lifts go to the base
            // handler.
            if (action == MotionEventActions.Down || action == MotionEventActions.PointerDown)
                check = rect.Contains(point);


            if (check)
            {
                // The event is raised and the touch reported as consumed.
                OnFullScreenRequest();
            }
            else
            {
                return base.OnTouchEvent(e);
            }

            return true;
        }

        /// <summary>
        /// Marks the view disposed first, so value writes from a running animation stop
        /// invalidating, then frees the bitmap and every paint and shader it holds.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            disposed = true;

            base.Dispose(disposing);

            Android.Util.Log.Verbose(tag, ResourceStrings.Lookup(14056));

            ReleaseResources();

            if (shaderRim != null)
                shaderRim.Dispose();
            if (shaderFace != null)
                shaderFace.Dispose();
            if (paintFace != null)
                paintFace.Dispose();
            if (paintRim != null)
                paintRim.Dispose();
            if (paintCenterMarker != null)
                paintCenterMarker.Dispose();
            if (paintTicks != null)
                paintTicks.Dispose();
            if (paintText != null)
                paintText.Dispose();
            if (paintTextValue != null)
                paintTextValue.Dispose();
            if (paintNeedle != null)
                paintNeedle.Dispose();
            if (paintRedLine != null)
                paintRedLine.Dispose();
            if (paintClip != null)
                paintClip.Dispose();
            if (paintDigital != null)
                paintDigital.Dispose();
        }

        /// <summary>
        /// Leaving the window frees the bitmap and paints and cancels the animation; because
        /// background is then null, a later OnDraw rebuilds everything through Init.
        /// </summary>
        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();

            Android.Util.Log.Verbose(tag, ResourceStrings.Lookup(14074));

            ReleaseResources();

            StopAnimation();

            if (shaderRim != null)
                shaderRim.Dispose();
            if (shaderFace != null)
                shaderFace.Dispose();
            if (paintFace != null)
                paintFace.Dispose();
            if (paintRim != null)
                paintRim.Dispose();
            if (paintCenterMarker != null)
                paintCenterMarker.Dispose();
            if (paintTicks != null)
                paintTicks.Dispose();
            if (paintText != null)
                paintText.Dispose();
            if (paintTextValue != null)
                paintTextValue.Dispose();
            if (paintNeedle != null)
                paintNeedle.Dispose();
            if (paintRedLine != null)
                paintRedLine.Dispose();
            if (paintClip != null)
                paintClip.Dispose();
            if (paintDigital != null)
                paintDigital.Dispose();
        }

        /// <summary>
        /// Frees the dial bitmap and clears the field, which signals OnDraw to call Init again.
        /// </summary>
        private void ReleaseResources()
        {
            if (background != null)
            {
                background.Dispose();
                background = null;
                Android.Util.Log.Verbose(tag, ResourceStrings.Lookup(14047));
            }
        }

        /// <summary>
        /// Converts degrees to radians for Math.Cos and Math.Sin.
        /// </summary>
        private double degressToRadiant(double d)
        {
            return (d * System.Math.PI) / 180;
        }

        #region ValueAnimator
        /// <summary>
        /// Calls the animation to update the gauge value.
        /// </summary>
        /// <returns>The value.</returns>
        /// <param name="value">Value.</param>
        public ValueAnimator UpdateValue(float value)
        {
            // Cancels any running animation so two animators never write GaugeValue at the same
            // time.
            StopAnimation();

            // We only need to use minValue if we're using a minus range.
            if (minValue < 0)
            {
                // For negative ranges GaugeValue is set to the target first, and the start point
                // is that value shifted back to raw units, e.g. with labels -20..40 and target 10
                // the start is 30 - 20 = 10.
                GaugeValue = value;

                tempValue = GaugeValue - System.Math.Abs(minValue);
            }
            else
            {
                tempValue = GaugeValue;
            }

            // Animates from the start point to the target in raw units; each update passes through
            // the GaugeValue setter, which shifts and clamps.
            animator = ValueAnimator.OfFloat(new float[] { tempValue, value });

            animator.SetInterpolator(new AccelerateDecelerateInterpolator());
            animator.SetDuration(AnimateDuration);
            animator.StartDelay = 0;
            // The handler is detached again in StopAnimation; the returned animator lets callers
            // add their own listeners.
            animator.Update += UpdateGauge;
            animator.Start();

            return animator;
        }

        /// <summary>
        /// Updates the gauge.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Animation update arguments.</param>
        private void UpdateGauge(object sender, ValueAnimator.AnimatorUpdateEventArgs e)
        {
            // Writing through the property applies clamping and the negative-range shift, and
            // invalidates the view for each animation frame.
            GaugeValue = (float)e.Animation.AnimatedValue;
            Android.Util.Log.Verbose(tag, ResourceStrings.Lookup(13860) + GaugeValue.ToString() + ResourceStrings.Lookup(13829) + gaugeValue.ToString());
        }

        /// <summary>
        /// Stops the animation.
        /// </summary>
        private void StopAnimation()
        {
            // Cancelling and unsubscribing keeps an old animation from writing values after a new
            // one starts or the view is detached.
            if (animator != null)
            {
                animator.Cancel();
                animator.Update -= UpdateGauge;
                animator = null;
            }
        }

        #endregion

        #region Dial label text width

        /// <summary>
        /// Gets the average width of the scale labels by using the paintText.
        /// </summary>
        /// <returns>The average width.</returns>
        private float textWidth()
        {
            // Sums the measured width of every label with paintText, so it must run while
            // paintText is still alive, which is inside DrawFrame before its disposals.
            float x = 0;

            if (gaugeScaleMarkers != null)
            {
                for (int i = 0; i < gaugeScaleMarkers.Count; i++)
                {
                    // Tacho gauges measure each label with a looked-up suffix appended, which
                    // widens the average and pulls the labels further in.
                    if (circularGaugeType == CircularGaugeType.Tacho)
                        x = x + paintText.MeasureText(gaugeScaleMarkers[i].ToString() + ResourceStrings.Lookup(13934));
                    else
                        x = x + paintText.MeasureText(gaugeScaleMarkers[i].ToString());
                }
            }

            // An empty or missing label list returns 0 instead of dividing by a zero count.
            if (x > 0)
                return x / gaugeScaleMarkers.Count;
            else
                return 0;
        }

        #endregion

        public event FullScreenRequestEventHandler FullScreenRequestReceived
        {
            add
            {
                // Lock-free subscribe: it builds the combined delegate from the current value and
                // stores it only if the field has not changed meanwhile, retrying otherwise so
                // concurrent subscriptions are not lost.
                FullScreenRequestEventHandler handler = FullScreenRequestHandler;
                FullScreenRequestEventHandler weakEventHandler;
                do
                {
                    weakEventHandler = handler;
                    FullScreenRequestEventHandler newEventHandler = (FullScreenRequestEventHandler)System.Delegate.Combine(weakEventHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref FullScreenRequestHandler, newEventHandler, weakEventHandler);
                } while (handler != weakEventHandler);
            }

            remove
            {
                // Same compare-and-swap retry as add, removing the handler instead.
                FullScreenRequestEventHandler handler = FullScreenRequestHandler;
                FullScreenRequestEventHandler weakEventHandler;
                do
                {
                    weakEventHandler = handler;
                    FullScreenRequestEventHandler newEventHandler = (FullScreenRequestEventHandler)System.Delegate.Remove(weakEventHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref FullScreenRequestHandler, newEventHandler, weakEventHandler);
                } while (handler != weakEventHandler);
            }
        }

        private void OnFullScreenRequest()
        {
            // Sends the gauge type so subscribers know which gauge asked for full screen; with no
            // subscribers nothing happens.
            FullScreenRequestHandler?.Invoke(this, new FullScreenRequestEventArgs(circularGaugeType));
        }
    }
}
