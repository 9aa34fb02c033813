/*
 * Draws a semicircular analogue gauge with SkiaSharp: the static face goes into an offscreen
 * bitmap once per layout, and the needle, title and optional digital readout are drawn over it on
 * every frame. OnSizeChanged calls Init, which scales all sizes from the view's smaller side,
 * places the face and paints arcs, colour bands, labels and ticks into the bitmap. OnDraw copies
 * that bitmap and rotates the needle from GaugeValue. UpdateValue's ValueAnimator feeds the
 * GaugeValue setter frame by frame; the setter clamps each value and requests a redraw. A tap near
 * the pivot raises gauge events.
 */
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using SkiaSharp;
using SkiaSharp.Views.Android;
using System;
using System.Collections.Generic;
using static Android.Animation.ValueAnimator;

namespace com.cynotec.OBDNow
{
    /// <summary>
    /// The face is cached in bm and rebuilt only by Init, so properties read by the drawer need a
    /// later Init to show. These are labels, sweep, gauge type, sighter, background, units, extra
    /// description and minor ticks. Title, format, multiplier and the digital flag are read in
    /// OnDraw and show on the next redraw.
    /// </summary>
    public class SemiCircularGauge : SKCanvasView
    {
        /// <summary>
        /// Reference width for the design sizes below: each one is multiplied by gaugeWidth / 1000.
        /// On a 500-pixel gauge the factor is 0.5, so a 30-unit tick becomes 15 pixels.
        /// </summary>
        const int _baseWidth = 1000;
        /// <summary>
        /// Apart from its layout name, this value is also returned by _animationInterval as the
        /// duration in milliseconds for any speed other than Slow.
        /// </summary>
        const int _baseHeight = 200;
        const float gaugeValueSize = 50f;
        const float degreesSize = 70f;
        const float digitalGaugeSize = 62f;
        const float yAxisLabelSize = 40f;
        const float yAxisUnitSize = 30f;
        const float yAxisTickLineStyleStrokeWithInner = 14f;
        /// <summary>
        /// Scaled into outerCircleRadius, which sets the radius of the white hub circle and the
        /// half-width of the needle's base.
        /// </summary>
        const float yAxisTickLineStyleStrokeWithOuter = 20;
        const float pointerOffsetSize = 12f;
        const float majorTickLengthSize = 30f;
        const float minorTickLengthSize = 15f;
        const float scaleTickLineStyleStrokeWidth = 3f;
        const float yAxisLabelMargin = 15;
        const float yAxisTickThickness = 8;
        /// <summary>
        /// Scaled into yAxisTickValue: the distance by which the scale labels sit outside the grey
        /// arc's radius.
        /// </summary>
        const float yAxisTickAngle = 45f;

        /// <summary>
        /// Rectangle bounding the full circle of the outer arc, in bitmap coordinates; its centre
        /// is the needle pivot inside the bitmap.
        /// </summary>
        SkiaSharp.SKRect greyArea;
        /// <summary>
        /// greyArea inset by colorAreaMargin on every side; the colour bands are stroked along the
        /// upper half of this circle.
        /// </summary>
        SkiaSharp.SKRect colorArea;
        /// <summary>
        /// Square around the pivot used as the tap target, with sides equal to yAxisLabelWidth.
        /// OnTouchEvent rebuilds it on each event, so it follows the latest layout.
        /// </summary>
        SkiaSharp.SKRect digitalValueRectangle;
        

        SkiaSharp.SKPaint sweepGreyPaint;
        SkiaSharp.SKPaint sweepGrey;
        SkiaSharp.SKPaint sweepPaintGreen;
        SkiaSharp.SKPaint sweepPaintAmber;
        SkiaSharp.SKPaint sweepPaintRed;
        SkiaSharp.SKPaint outerCircleFillPaint;
        SkiaSharp.SKPaint yAxisLabelPaint;
        SkiaSharp.SKPaint gaugeTitlePaint;
        SkiaSharp.SKPaint yAxisUnitPaint;
        SkiaSharp.SKPaint gaugeDigitalValuePaint;
        SkiaSharp.SKPaint yAxisTicksPaint;
        SkiaSharp.SKPaint outerCircleReversePaint;

        /// <summary>
        /// Side length of the gauge's square footprint in pixels: the smaller of the padded width
        /// and height. Every scaled size derives from it.
        /// </summary>
        float gaugeWidth;
        /// <summary>
        /// Top-left position in the view where OnDraw places the cached bitmap; Init sets it from
        /// GaugePosition.
        /// </summary>
        float bitmapX;
        float bitmapY;
        SkiaSharp.SKBitmap bm;
        /// <summary>
        /// Pivot of the needle in view coordinates. It must match greyArea's centre offset by
        /// bitmapX/bitmapY, or the needle drifts off the drawn face.
        /// </summary>
        int centerX;
        int centerY;
        /// <summary>
        /// View size minus padding, set in OnSizeChanged before Init reads it.
        /// </summary>
        int clipX;
        int clipY;
        /// <summary>
        /// Despite the name, this holds half of colorArea's width, which is the colour band's
        /// radius. It sets needle length, the tap square and text offsets, and is computed in the
        /// drawer, so it is zero until Init has run.
        /// </summary>
        float yAxisLabelWidth;
        /// <summary>
        /// Triangle vertices as x,y pairs around the pivot, with the needle pointing straight up.
        /// The two triangles mirror each other across the needle's axis.
        /// </summary>
        float[] digitalValuePointer1Points;
        float[] digitalValuePointer2Points;
        /// <summary>
        /// Ratio of gaugeWidth to the 1000-unit reference width, applied to every design size.
        /// </summary>
        float _baseMultiplier;
        float strokeWidth;
        float yAxisTickOffset;
        float yAxisTickValue;
        float colorAreaMargin;
        float outerCircleRadius;
        float majorTickLength;
        float minorTickLength;
        float pointerOffset;

        /// <summary>
        /// Raised from taps for gauge types that are not fuel-economy types, right after
        /// ReplaceGaugeRequestReceived.
        /// </summary>
        public event UpdateGaugeRequestEventHandler UpdateGaugeRequestReceived;
        public event ReplaceGaugeRequestEventHandler ReplaceGaugeRequestReceived;
        public event FullScreenRequestEventHandler FullScreenRequestReceived;

        ValueAnimator _valueAnimator;
        /// <summary>
        /// Set at the start of Dispose so that later GaugeValue writes, for example from an
        /// animator frame, skip Invalidate.
        /// </summary>
        bool isDisposed;
        /// <summary>
        /// Raw input value before shifting or clamping. The digital readout shows it, so the text
        /// can read beyond the scale while the needle stops at the end.
        /// </summary>
        float digitalValue;

        private float gaugeValue = 0f;
        /// <summary>
        /// Stored value is clamped to the label range and, on a negative scale, shifted so the
        /// range starts at 0. Reading it back can differ from what was written: on a -40..40 scale,
        /// writing 10 stores 50.
        /// </summary>
        public float GaugeValue
        {
            get { return gaugeValue; }
            set { 
                // The readout copy is only refreshed while DisplayDigitalValue is true; otherwise
                // DigitalValue keeps its last recorded input.
                if (DisplayDigitalValue)
                    digitalValue = value;
                // Negative lower bound: shift by its magnitude so stored values run from 0 to high
                // + |low|. With low -40 and high 40, an input of -50 becomes -10 and is raised to
                // 0, and an input of 60 becomes 100 and is lowered to 80.
                if (this._lowestValue < 0)//negative scale
                {
                    value += Math.Abs(this._lowestValue);
                    if (value >= (this._highestValue + Math.Abs(this._lowestValue)))
                    {
                        value = this._highestValue + Math.Abs(this._lowestValue);
                    }
                    // low + |low| is always 0 here, so this clamps the shifted value at zero.
                    if (value <= (this._lowestValue + Math.Abs(this._lowestValue)))
                    {
                        value = this._lowestValue + Math.Abs(this._lowestValue);
                    }
                }
                else
                {
                    // Non-negative scale: the value is stored in scale units, clamped to [lowest,
                    // highest]. With labels 0..8000, an input of 9000 stores 8000.
                    if (value >= this._highestValue)
                    {
                        value = this._highestValue;
                    }
                    if(value <= this._lowestValue)
                    {
                        value = this._lowestValue;
                    }
                }
                // The needle angle in DrawGaugeValue depends on this stored value being in the
                // shifted range on negative scales.
                gaugeValue = value;

                // The view may be torn down while an animator is still firing; both the flag and
                // the caught exception stop a redraw request on a disposed view.
                try
                {
                    if (!isDisposed)
                        Invalidate(); // ask for redraw
                }
                catch (ObjectDisposedException)
                {
                    
                }
            }
        }

        private readonly string TAG = "SemiCircularGauge";

        private string title = string.Empty;
        public string descriptionExtra = string.Empty;
        /// <summary>
        /// Composite format for the digital readout, applied to DigitalValue * Multiplier. With the
        /// default, 42.7 is shown as "43".
        /// </summary>
        private string stringFormat = "{0:F0}";
        /// <summary>
        /// Backs Multiplier. It scales only the digital readout text; the needle still uses the
        /// unscaled GaugeValue.
        /// </summary>
        private float units = 1;
        private string _units = string.Empty;
        /// <summary>
        /// Total angle covered by labels, ticks and needle travel, in degrees.
        /// </summary>
        private float _sweepAngle = 180;
        private float _startAngle = 180;
        /// <summary>
        /// Angle where the first label is placed. In Skia's y-down coordinates 180 degrees is the
        /// left end, and angles rise clockwise over the top.
        /// </summary>
        private float _rotationAngle = 180;
        /// <summary>
        /// The canvas is turned back by this many degrees before drawing ticks, so "up" on the
        /// rotated canvas points to the left end of the scale.
        /// </summary>
        private float _zeroAngle = 90;
        private SkiaSharp.SKColor _backgroundColor = SkiaSharp.SKColor.Parse("#000000");
        GaugeAnimationSpeed gaugeAnimationSpeed = GaugeAnimationSpeed.Slow;
        /// <summary>
        /// Animation length in milliseconds: 400 for Slow, 200 for any other speed.
        /// </summary>
        private long _animationInterval
        {
            get
            {
                if (gaugeAnimationSpeed == GaugeAnimationSpeed.Slow)
                    return 400;
                else
                    return _baseHeight;
            }
        }

        #region Public properties
        /// <summary>
        /// Last raw value written while DisplayDigitalValue was true, before any clamping or shift.
        /// </summary>
        public float DigitalValue
        {
            get { return digitalValue; }             
        }

        private bool displayDigitalValue = false;
        public bool DisplayDigitalValue
        {
            get { return displayDigitalValue; }
            set { displayDigitalValue = value; }
        }

        private float _highestValue;
        private List<float> _labels2;
        /// <summary>
        /// Alternative to Labels for fractional scales. The first and last entries set the range,
        /// so the list must be in ascending order and non-empty. An empty list throws when the last
        /// index is read, and a null list throws on Count.
        /// </summary>
        public List<float> LabelsFloat
        {
            set
            {
                _labels2 = value;
                // Setting Labels afterwards overwrites this range. The drawer still draws both
                // label sets if both were set.
                _highestValue = _labels2[_labels2.Count - 1];
                _lowestValue = _labels2[0];
            }
        }

        float _lowestValue;
        private List<int> _labels;
        /// <summary>
        /// Whole-number scale labels, evenly spaced along the sweep. The first and last entries
        /// become the clamping range for GaugeValue and the needle's end points.
        /// </summary>
        public List<int> Labels
        {
            set {
                _labels = value;
                // The needle angle divides by highest - lowest, so a list whose first and last
                // entries are equal gives a zero divisor.
                _highestValue = _labels[_labels.Count - 1];
                _lowestValue = _labels[0];
            }
        }

        /// <summary>
        /// Title text drawn every frame below the pivot, in the strip under the arc.
        /// </summary>
        public string Description
        {
            get { return title; }
            set { title = value; }
        }

        public string DescriptionExtra
        {
            get { return descriptionExtra; }
            set { descriptionExtra = value; }
        }

        /// <summary>
        /// Read on every frame, so a change shows on the next redraw without Init.
        /// </summary>
        public string StringFormat
        {
            get { return stringFormat; }
            set { stringFormat = value; }
        }

        /// <summary>
        /// Factor applied to the value before it is formatted for the digital readout.
        /// </summary>
        public float Multiplier
        {
            get { return units; }
            set { units = value; }
        }

        public string Units
        {
            get { return _units; }
            set { _units = value; }
        }

        /// <summary>
        /// Spreads the labels, ticks and needle over this many degrees. It takes effect on the face
        /// only after Init runs again.
        /// </summary>
        public float SweepAngle
        {
            set
            {
                _sweepAngle = value;
            }
        }

        public float StartAngle
        {
            set
            {
                _startAngle = value;
            }
        }

        /// <summary>
        /// Number of minor ticks between two labels. Every (count + 1)th tick, starting with the
        /// first, is drawn major. Left unset at 0, every tick is major and falls on a label.
        /// </summary>
        public int MinorTickCount
        {
            set
            {
                yAxisTicksInterval = value;
            }
        }

        int yAxisTicksInterval;

        SemiCircularGaugeType gaugeType;
        /// <summary>
        /// FuelEconomyMetric, ImperialUS and ImperialGB get coloured bands. The type also chooses
        /// which event a tap raises, and Tacho changes the label width measure.
        /// </summary>
        public SemiCircularGaugeType GaugeType
        {
            get { return gaugeType; }
            set { gaugeType = value; }

        }

        SemiCircularGaugePosition gaugePosition;
        public SemiCircularGaugePosition GaugePosition
        {
            get { return gaugePosition; }
            set { gaugePosition = value; }
        }

        /// <summary>
        /// Colour that Init fills the new bitmap with before drawing the face.
        /// </summary>
        public SkiaSharp.SKColor BackgroundColor
        {
            set { _backgroundColor = value; }
        }

        bool displaySighter = false;
        /// <summary>
        /// When on, the background arcs are filled in grey and green, and outlines are drawn around
        /// the bitmap, the arc rectangles, the radius circle and the tap square. It is read during
        /// Init, so it must be set before layout or followed by Init.
        /// </summary>
        public bool DrawSighter
        {
            set
            {
                displaySighter = value;
            }
        }

        /// <summary>
        /// Chooses the animation length that UpdateValue uses: 400 ms for Slow, otherwise 200 ms.
        /// </summary>
        public GaugeAnimationSpeed GaugeAnimationSpeed
        {
            get
            {
                return gaugeAnimationSpeed;
            }
            set
            {
                gaugeAnimationSpeed = value;
            }
        }
        #endregion

        #region Constructor and Initialization
        public SemiCircularGauge(Context context) : base(context)
        {
            // Pixel scaling is left on, so Skia draws at the view's full pixel density.
            IgnorePixelScaling = false;
            SemiCircularGaugeInitialize();
        }

        public SemiCircularGauge(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            IgnorePixelScaling = false;
            SemiCircularGaugeInitialize();
        }

        /// <summary>
        /// Runtime constructor that wraps an existing Java peer. It does not create paints, so the
        /// fields are left as they are.
        /// </summary>
        protected SemiCircularGauge(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Creates the paints with colours and styles only. Stroke widths and text sizes depend on
        /// the gauge size and are set later in SemiCircularGaugeBase.
        /// </summary>
        private void SemiCircularGaugeInitialize()
        {
            //Gauge outer background circle
            sweepGreyPaint = new SkiaSharp.SKPaint
            {
                IsAntialias = true
            };
            //Gauge inner (colored) background circle
            sweepGrey = new SkiaSharp.SKPaint
            {
                IsAntialias = true
            };

            //Green, Amber and Red sweeps
            sweepPaintGreen = new SkiaSharp.SKPaint
            {
                IsAntialias = true,
                Color = SkiaSharp.SKColors.Green,
                Style = SkiaSharp.SKPaintStyle.Stroke,
            };

            sweepPaintAmber = new SkiaSharp.SKPaint
            {
                IsAntialias = true,
                Color = SkiaSharp.SKColors.Orange,
                Style = SkiaSharp.SKPaintStyle.Stroke,
            };

            sweepPaintRed = new SkiaSharp.SKPaint
            {
                IsAntialias = true,
                Color = SkiaSharp.SKColors.Red,
                Style = SkiaSharp.SKPaintStyle.Stroke,
            };

            //Scale labels
            yAxisLabelPaint = new SkiaSharp.SKPaint
            {
                IsAntialias = true,
                Color = SkiaSharp.SKColors.White,
            };

            //Gauge Title
            gaugeTitlePaint = new SkiaSharp.SKPaint
            {
                IsAntialias = true,
                Color = SkiaSharp.SKColors.White,
            };

            yAxisUnitPaint = new SkiaSharp.SKPaint
            {
                IsAntialias = true,
                Color = SkiaSharp.SKColors.White,
            };

            //Digital gauge value
            gaugeDigitalValuePaint = new SkiaSharp.SKPaint()
            {
                IsAntialias = true,
                Color = SkiaSharp.SKColors.White,
            };

            //Gauge ticks
            yAxisTicksPaint = new SkiaSharp.SKPaint
            {
                IsAntialias = true,
                Color = SkiaSharp.SKColors.White,
            };

            outerCircleReversePaint = new SkiaSharp.SKPaint
            {
                IsAntialias = true,
                Color = SkiaSharp.SKColors.White,
                Style = SkiaSharp.SKPaintStyle.Fill
            };

            outerCircleFillPaint = new SkiaSharp.SKPaint
            {
                IsAntialias = true,
                Color = SkiaSharp.SKColors.White,
                Style = SkiaSharp.SKPaintStyle.Stroke,
                StrokeWidth = 2f
            };
        }

        /// <summary>
        /// Turns the fixed design sizes into pixels for the current gaugeWidth and sets the paint
        /// sizes. It must run before any drawing in Init.
        /// </summary>
        private void SemiCircularGaugeBase()
        {
            // Example: a 600-pixel gauge gives a factor of 0.6. That makes strokeWidth 120,
            // colorAreaMargin 18, hub radius 12, label offset 27, and major and minor ticks of 18
            // and 9.
            _baseMultiplier = this.gaugeWidth / _baseWidth;
            // strokeWidth is the extra band reserved below the pivot, used for bitmap height and
            // title position, and is taken off the arc's diameter in the drawer.
            strokeWidth = 200 * _baseMultiplier;
            colorAreaMargin = 30f * _baseMultiplier;
            outerCircleRadius = yAxisTickLineStyleStrokeWithOuter * _baseMultiplier;
            yAxisTickOffset = yAxisTickThickness * _baseMultiplier;
            yAxisTickValue = yAxisTickAngle * _baseMultiplier;
            majorTickLength = majorTickLengthSize * _baseMultiplier;
            minorTickLength = minorTickLengthSize * _baseMultiplier;
            pointerOffset = pointerOffsetSize * _baseMultiplier;

            //color area
            sweepPaintGreen.StrokeWidth = 15 * _baseMultiplier;
            sweepPaintAmber.StrokeWidth = 15 * _baseMultiplier;
            sweepPaintRed.StrokeWidth = 15 * _baseMultiplier;

            // The constant names do not follow their use: labels use gaugeValueSize, the title
            // uses digitalGaugeSize, units and extra description use yAxisLabelSize, and the
            // readout uses degreesSize.
            yAxisLabelPaint.TextSize = gaugeValueSize * _baseMultiplier;
            gaugeTitlePaint.TextSize = digitalGaugeSize * _baseMultiplier;
            yAxisUnitPaint.TextSize = yAxisLabelSize * _baseMultiplier;
            gaugeDigitalValuePaint.TextSize = degreesSize * _baseMultiplier;
            yAxisTicksPaint.StrokeWidth = scaleTickLineStyleStrokeWidth * _baseMultiplier;

            // DrawSighter swaps the background arcs from thin black strokes to filled grey (outer)
            // and green (inner) shapes.
            sweepGreyPaint.Color = displaySighter ? SKColors.Gray : SkiaSharp.SKColor.Parse("#000000");
            sweepGreyPaint.Style = displaySighter ? SKPaintStyle.StrokeAndFill : SkiaSharp.SKPaintStyle.Stroke;
            sweepGrey.Color = displaySighter ? SKColors.Green : SkiaSharp.SKColor.Parse("#000000");
            sweepGrey.Style = displaySighter ? SKPaintStyle.StrokeAndFill : SkiaSharp.SKPaintStyle.Stroke;
        }

        /// <summary>
        /// Builds the needle as two triangles sharing an axis from the pivot to a tip at
        /// yAxisLabelWidth + pointerOffset above it. Each base extends half the hub radius to one
        /// side. It runs at the end of the drawer, after yAxisLabelWidth is known.
        /// </summary>
        private void CalculateLinePoints()
        {
            digitalValuePointer1Points = new float[6];
            digitalValuePointer1Points[0] = 0;
            digitalValuePointer1Points[1] = 0;
            // The right triangle's base corner; the mirrored triangle below uses the negative
            // offset.
            digitalValuePointer1Points[2] = 0+ (outerCircleRadius/2);
            digitalValuePointer1Points[3] = 0;
            digitalValuePointer1Points[4] = 0;
            // Negative y points up, so before rotation the needle points to the top of the dial.
            digitalValuePointer1Points[5] = 0-(yAxisLabelWidth + pointerOffset);

            digitalValuePointer2Points = new float[6];
            digitalValuePointer2Points[0] = 0;
            digitalValuePointer2Points[1] = 0;
            digitalValuePointer2Points[2] = 0-(outerCircleRadius / 2);
            digitalValuePointer2Points[3] = 0;
            digitalValuePointer2Points[4] = 0;
            digitalValuePointer2Points[5] = 0 - (yAxisLabelWidth + pointerOffset);
        }
        #endregion Constructor and Initialization

        #region onSize Methods
        /// <summary>
        /// Any resize rebuilds the cached face. Padding is taken off first so the gauge fits inside
        /// it.
        /// </summary>
        protected override void OnSizeChanged(int width, int height, int oldWidth, int oldHeight)
        {
            base.OnSizeChanged(width, height, oldWidth, oldHeight);

            int xPad = this.PaddingLeft + this.PaddingRight;
            int yPad = this.PaddingTop + this.PaddingBottom;

            clipX = width - xPad;
            clipY = height - yPad;

            // Init replaces bm and recomputes the pivot, so OnDraw depends on this having run at
            // least once.
            Init();
        }

        //the bulk of the paint and positioning is done here
        public void Init()
        {            
            // The gauge is fitted to the smaller dimension so it fits whatever the view's aspect
            // ratio.
            float w = Math.Min(clipX, clipY); //find the smaller of the two dimensions

            gaugeWidth = w;

            SemiCircularGaugeBase();

            // The bitmap covers half a circle plus a strip of strokeWidth below the pivot for the
            // title. At 600 pixels wide that is 300 + 120 = 420 pixels tall.
            float gaugeHeight = gaugeWidth / 2 + strokeWidth;

            // Each position sets the bitmap origin and a matching pivot. Any other value leaves
            // them as they were from an earlier call, or zero.
            if (this.GaugePosition == SemiCircularGaugePosition.Centred)
            {
                this.bitmapX = (clipX - gaugeWidth) / 2;
                // Example for a 800x600 area: gaugeWidth 600, height 420. The bitmap lands at
                // (100, 90), and the pivot at (400, 390) matches greyArea's centre (300, 300)
                // inside the bitmap.
                this.bitmapY = (clipY - gaugeWidth) / 2 + gaugeHeight / 2 - strokeWidth;
                this.centerX = clipX / 2;
                this.centerY = clipY / 2 + (int)gaugeHeight / 2 - (int)strokeWidth;
            }
            else if (this.GaugePosition == SemiCircularGaugePosition.CentredTop)
            {
                this.bitmapX = (clipX - gaugeWidth) / 2;
                // Anchored to the top; the pivot sits half the gauge width down.
                this.bitmapY = 0;
                this.centerX = clipX / 2;
                this.centerY = (int)gaugeWidth / 2;
            }
            else if (this.GaugePosition == SemiCircularGaugePosition.CentredBottom)
            {
                this.bitmapX = (clipX - gaugeWidth) / 2;
                // Bottom-anchored: the bitmap ends at the padded bottom edge and the pivot sits
                // strokeWidth above it.
                this.bitmapY = clipY - gaugeHeight;
                this.centerX = clipX / 2;
                this.centerY = clipY - (int)strokeWidth;
            }
            else if (this.GaugePosition == SemiCircularGaugePosition.LeftTop)
            {
                this.bitmapX = 0;
                this.bitmapY = 0;
                this.centerX = (int)gaugeWidth / 2;
                this.centerY = (int)gaugeWidth / 2;
            }

            // The previous bitmap is released before its replacement is made, so repeated resizes
            // do not keep old ones around.
            DisposeRender();

            bm = new SkiaSharp.SKBitmap(
                (int)gaugeWidth, (int)gaugeHeight,
                SkiaSharp.SKColorType.Rgba8888,
                SkiaSharp.SKAlphaType.Premul);
            
            // The face is drawn onto this background, so nothing underneath the view shows through
            // the bitmap's area.
            bm.Erase(_backgroundColor);

            // create some simple canvas

            SkiaSharp.SKCanvas skCanvas = new SkiaSharp.SKCanvas(bm);

            //draw the gauge
            SemiCircularGaugeDrawer(skCanvas);
        }
        #endregion onSize Methods

        #region Paint Methods
        /// <summary>
        /// Paints the static face into the bitmap. It works outward in: outer arc, inner arc,
        /// colour bands, labels and ticks around the pivot, then hub, units and extra description.
        /// It finishes by building the needle geometry.
        /// </summary>
        private void SemiCircularGaugeDrawer(SKCanvas canvas)
        {
            // The canvas wraps the new bitmap, so these bounds are the bitmap's size, gaugeWidth
            // by gaugeHeight.
            var canvasSize = canvas.DeviceClipBounds;
            if (displaySighter)
                canvas.DrawRect(canvasSize.Left, canvasSize.Top, canvasSize.Right, canvasSize.Bottom, outerCircleFillPaint);

            float _x;
            float _y;
            float _width;
            float _height;
            float _right;
            float _bottom;
            float radius;

            #region GreyArea
            // The arc diameter is the bitmap width minus strokeWidth. The centre is placed so the
            // circle's top edge lies below the bitmap top by width-height difference; for 600x420
            // with stroke 120 that gives a 480 circle from (60,60) to (540,540).
            _width = canvasSize.Width - strokeWidth;
            _height = canvasSize.Height - strokeWidth;
            radius = _width / 2;

            _x = canvasSize.Width / 2f - radius;
            _y = _height - radius;
            _right = _x + _width;
            _bottom = _y + _width;

            greyArea = new SkiaSharp.SKRect(_x, _y, _right, _bottom);

            using (var path = new SkiaSharp.SKPath())
            {
                // In Skia, angle 180 is the left end and the 180-degree sweep runs clockwise over
                // the top, so only the upper half is drawn.
                path.AddArc(greyArea, 180, 180);
                canvas.DrawPath(path, sweepGreyPaint);
            }

            if (displaySighter)
                canvas.DrawRect(greyArea, outerCircleFillPaint);

            #endregion

            #region Color Area
            // The inner circle shares greyArea's centre with its radius reduced by
            // colorAreaMargin, so both arcs and the pivot stay concentric.
            _x = _x + colorAreaMargin;
            _y = _y + colorAreaMargin;
            _right = _right - colorAreaMargin;
            _bottom = _bottom - colorAreaMargin;
            colorArea = new SkiaSharp.SKRect(_x, _y, _right, _bottom);

            using (var path1 = new SkiaSharp.SKPath())
            {
                path1.AddArc(colorArea, 180, 180);
                canvas.DrawPath(path1, sweepGrey);
            }

            if (displaySighter)
                canvas.DrawRect(colorArea, outerCircleFillPaint);
            #endregion

            #region Sweep gauge

            // Half of the colour circle's width, the radius of the coloured bands. It sizes the
            // needle, tap square and text offsets.
            yAxisLabelWidth = (colorArea.Right - colorArea.Left) / 2;

            // Each fuel-economy type draws three adjoining arcs, with each boundary overlapped by
            // a degree so no gap shows. Metric runs green, amber, red from left to right, and the
            // imperial types run red, amber, green. The gradients run diagonally across colorArea.
            if (GaugeType == SemiCircularGaugeType.FuelEconomyMetric)
            {
                //Green
                using (var greenShader = SKShader.CreateLinearGradient(
                   new SKPoint(colorArea.Left, colorArea.Top),
                   new SKPoint(colorArea.Right, colorArea.Bottom),
                   new SKColor[] { SKColor.Parse("#4E842B"), SKColor.Parse("#5ABC30") },
                   new float[] { 0, 0.2f },
                   SKShaderTileMode.Clamp))
                {
                    sweepPaintGreen.Shader = greenShader;

                    //Amber
                    using (var amberShader = SKShader.CreateLinearGradient(
                       new SKPoint(colorArea.Left, colorArea.Top),
                       new SKPoint(colorArea.Right, colorArea.Bottom),
                       new SKColor[] { SKColor.Parse("#F69E2E"), SKColor.Parse("#E67F24") },
                       new float[] { 0, 0.35f },
                       SKShaderTileMode.Clamp))
                    {
                        sweepPaintAmber.Shader = amberShader;
                    }

                    //Red
                    using (var redShader = SKShader.CreateLinearGradient(
                       new SKPoint(colorArea.Left, colorArea.Top),
                       new SKPoint(colorArea.Right, colorArea.Bottom),
                       new SKColor[] { SKColor.Parse("#BB2B2A"), SKColor.Parse("#A52522") },
                       new float[] { 0, 0.55f },
                       SKShaderTileMode.Clamp))
                    {
                        sweepPaintRed.Shader = redShader;
                    }

                    using (var sweepPath = new SkiaSharp.SKPath())
                    {
                        // Metric bands: green from 180 to 229 degrees, amber from 228 to 289, red
                        // from 288 to 360.
                        sweepPath.AddArc(colorArea, 180, 49);
                        canvas.DrawPath(sweepPath, sweepPaintGreen);

                        sweepPath.Rewind();
                        // Rewind clears the path's points so the next band starts a fresh arc on
                        // the same path object.
                        sweepPath.AddArc(colorArea, 228, 61);
                        canvas.DrawPath(sweepPath, sweepPaintAmber);

                        sweepPath.Rewind();
                        sweepPath.AddArc(colorArea, 288, 72);
                        canvas.DrawPath(sweepPath, sweepPaintRed);
                    }
                }
            }
            else if (GaugeType == SemiCircularGaugeType.FuelEconomyImperialUS)
            {
                //Green
                using (var greenShader = SKShader.CreateLinearGradient(
                   new SKPoint(colorArea.Left, colorArea.Top),
                   new SKPoint(colorArea.Right, colorArea.Bottom),
                   new SKColor[] { SKColor.Parse("#4E842B"), SKColor.Parse("#5ABC30") },
                   new float[] { 0, 0.55f },
                   SKShaderTileMode.Clamp))
                {
                    sweepPaintGreen.Shader = greenShader;

                    //Amber
                    using (var amberShader = SKShader.CreateLinearGradient(
                       new SKPoint(colorArea.Left, colorArea.Top),
                       new SKPoint(colorArea.Right, colorArea.Bottom),
                       new SKColor[] { SKColor.Parse("#E67F24"), SKColor.Parse("#F69E2E") },
                       new float[] { 0, 0.4f },
                       SKShaderTileMode.Clamp))
                    {
                        sweepPaintAmber.Shader = amberShader;
                    }

                    //Red
                    using (var redShader = SKShader.CreateLinearGradient(
                       new SKPoint(colorArea.Left, colorArea.Top),
                       new SKPoint(colorArea.Right, colorArea.Bottom),
                       new SKColor[] { SKColor.Parse("#BB2B2A"), SKColor.Parse("#A52522") },
                       new float[] { 0, 0.25f },
                       SKShaderTileMode.Clamp))
                    {
                        sweepPaintRed.Shader = redShader;
                    }

                    using (var sweepPath = new SkiaSharp.SKPath())
                    {
                        // US bands: red from 180 to 220 degrees, amber from 219 to 286, green from
                        // 285 to 360.
                        sweepPath.AddArc(colorArea, 180, 40);
                        canvas.DrawPath(sweepPath, sweepPaintRed);

                        sweepPath.Rewind();
                        sweepPath.AddArc(colorArea, 219, 67);
                        canvas.DrawPath(sweepPath, sweepPaintAmber);

                        sweepPath.Rewind();
                        sweepPath.AddArc(colorArea, 285, 75);
                        canvas.DrawPath(sweepPath, sweepPaintGreen);
                    }
                }
            }
            else if (GaugeType == SemiCircularGaugeType.FuelEconomyImperialGB)
            {
                //Green
                using (var greenShader = SKShader.CreateLinearGradient(
                   new SKPoint(colorArea.Left, colorArea.Top),
                   new SKPoint(colorArea.Right, colorArea.Bottom),
                   new SKColor[] { SKColor.Parse("#4E842B"), SKColor.Parse("#5ABC30") },
                   new float[] { 0, 0.55f },
                   SKShaderTileMode.Clamp))
                {
                    sweepPaintGreen.Shader = greenShader;

                    //Amber
                    using (var amberShader = SKShader.CreateLinearGradient(
                       new SKPoint(colorArea.Left, colorArea.Top),
                       new SKPoint(colorArea.Right, colorArea.Bottom),
                       new SKColor[] { SKColor.Parse("#E67F24"), SKColor.Parse("#F69E2E") },
                       new float[] { 0, 0.4f },
                       SKShaderTileMode.Clamp))
                    {
                        sweepPaintAmber.Shader = amberShader;
                    }

                    //Red
                    using (var redShader = SKShader.CreateLinearGradient(
                       new SKPoint(colorArea.Left, colorArea.Top),
                       new SKPoint(colorArea.Right, colorArea.Bottom),
                       new SKColor[] { SKColor.Parse("#BB2B2A"), SKColor.Parse("#A52522") },
                       new float[] { 0, 0.25f },
                       SKShaderTileMode.Clamp))
                    {
                        sweepPaintRed.Shader = redShader;
                    }

                    using (var sweepPath = new SkiaSharp.SKPath())
                    {
                        // GB bands: red from 180 to 227 degrees, amber from 227 to 286, green from
                        // 286 to 360.
                        sweepPath.AddArc(colorArea, 180, 47);
                        canvas.DrawPath(sweepPath, sweepPaintRed);

                        sweepPath.Rewind();
                        sweepPath.AddArc(colorArea, 227, 59);
                        canvas.DrawPath(sweepPath, sweepPaintAmber);

                        sweepPath.Rewind();
                        sweepPath.AddArc(colorArea, 286, 74);
                        canvas.DrawPath(sweepPath, sweepPaintGreen);
                    }
                }
            }
            #endregion

            #region Scales
            // All scale drawing is done with the origin at the pivot. Restore afterwards removes
            // the translation and rotations before the hub is drawn.
            canvas.Save();
            canvas.Translate(greyArea.MidX, greyArea.MidY);

            // draw y-axis labels

            if (_labels != null)
            {
                ConvertLabelWidth();

                // Labels are spaced evenly: 5 labels over 180 degrees gives a 45-degree step,
                // placing them at 180, 225, 270, 315 and 360. With a single label the step is
                // infinite, so only the first one is drawn.
                var sweepWidth = _sweepAngle / (_labels.Count - 1);
                // The extra degree lets the last label through the loop when repeated float
                // addition lands just above the end angle.
                var angleMax = _rotationAngle + _sweepAngle + 1;
                int c = 0;
                // Each label sits on a circle yAxisTickValue beyond the arc's radius. At 270
                // degrees, cos is 0 and sin is -1, which puts the label straight above the pivot.
                for (float angle = _rotationAngle; angle <= angleMax; angle += sweepWidth)
                {
                    var r = radius + yAxisTickValue;
                    var pointX = (Math.Cos(this.DegreeToRad(angle)) * r);
                    var pointY = (Math.Sin(this.DegreeToRad(angle)) * r);

                    string textToPrint = string.Empty;
                    // The counter guards the index in case rounding adds an extra loop pass; such
                    // a pass draws an empty string.
                    if (c <= _labels.Count - 1)
                    {

                        int k = _labels[c];
                        textToPrint = k.ToString();
                        c++;
                    }

                    SkiaSharp.SKRect bounds = new SkiaSharp.SKRect();

                    yAxisLabelPaint.MeasureText(textToPrint, ref bounds);

                    // Bounds top lies above the baseline, so this height is negative. Subtracting
                    // half of it moves the baseline down so the text is centred on the point both
                    // ways.
                    float strHeight = bounds.Top - bounds.Bottom;
                    float strWidth = bounds.Right - bounds.Left;

                    canvas.DrawText(textToPrint, (float)pointX - (strWidth / 2), (float)pointY - (strHeight / 2), yAxisLabelPaint);
                }
            }

            // Float labels follow the same placement. Their text comes from a localised format
            // string looked up by id and applied to each value.
            if(_labels2 != null)
            {
                var sweepWidth = _sweepAngle / (_labels2.Count - 1);
                var angleMax = _rotationAngle + _sweepAngle + 1;
                int ctr = 0;
                
                for (float angle = _rotationAngle; angle <= angleMax; angle += sweepWidth)
                {
                    var r = radius + yAxisTickValue;
                    var pointX = (Math.Cos(this.DegreeToRad(angle)) * r);
                    var pointY = (Math.Sin(this.DegreeToRad(angle)) * r);

                    string textToPrint = string.Empty;
                    if (ctr <= _labels2.Count - 1)
                    {
                        textToPrint = string.Format(ResourceStrings.Lookup(14951), _labels2[ctr]);
                        ctr++;
                    }

                    SkiaSharp.SKRect bounds = new SkiaSharp.SKRect();
                    yAxisLabelPaint.MeasureText(textToPrint, ref bounds);

                    float strHeight = bounds.Top - bounds.Bottom;
                    float strWidth = bounds.Right - bounds.Left;
                    canvas.DrawText(textToPrint, (float)pointX - (strWidth / 2), (float)pointY - (strHeight / 2), yAxisLabelPaint);

                }
            }


            // draw y-axis tick lines
            var startline = radius - colorAreaMargin + yAxisTickOffset;
            // Counts ticks inside a group; when it is zero the next tick is major.
            int ticksCounter = 0;
            // Turning the canvas back 90 degrees makes its negative y axis point to the left end
            // of the scale. Each tick is drawn along that axis and the canvas is rotated between
            // ticks.
            canvas.RotateDegrees(-_zeroAngle);
            // The tick spacing is taken from the integer labels when present, otherwise from the
            // float labels.
            if (_labels != null || _labels2 != null) // ticks are drawn only if labels are not null
            {
                var c2 = (_labels != null) ? _labels.Count : _labels2.Count;
                // Example: 5 labels and MinorTickCount 4 give 180 / 4 / 5 = 9 degrees per tick.
                // That makes 21 ticks, with every fifth one, which falls on a label, drawn major.
                var tickSweep = _sweepAngle / (c2 - 1) / (yAxisTicksInterval + 1);
                // The loop angle only counts steps; the real direction comes from the accumulated
                // canvas rotations. The extra degree again absorbs float rounding at the last
                // tick.
                var maxAngleTotal = -_zeroAngle + _sweepAngle + 1;

                double len = 0;
                for (float angle = -_zeroAngle; angle <= maxAngleTotal; angle += tickSweep)
                {
                    // Ticks start just inside the colour band, at radius - colorAreaMargin +
                    // yAxisTickOffset, and run outward by the tick length.
                    if (ticksCounter == 0)
                    {
                        len = startline + majorTickLength;
                        canvas.DrawLine(0, -startline, 0, (float)-len, yAxisTicksPaint);
                        ticksCounter++;
                    }
                    else
                    {
                        len = startline + minorTickLength;
                        canvas.DrawLine(0, -startline, 0, (float)-len, yAxisTicksPaint);
                        ticksCounter++;
                    }

                    // The reset after interval + 1 ticks makes the next tick major again, in step
                    // with the label spacing.
                    if (ticksCounter == yAxisTicksInterval + 1)
                    {
                        ticksCounter = 0;
                    }
                    // Rotating after each tick moves the next one clockwise by one step.
                    canvas.RotateDegrees(tickSweep);
                }
            }
            // The translation is reapplied after Restore because the rotations must not affect the
            // hub and text.
            canvas.Restore();
            canvas.Save();
            canvas.Translate(greyArea.MidX, greyArea.MidY);
            // White hub over the pivot, with the same radius the needle's base spans on both
            // sides.
            canvas.DrawCircle(0, 0, outerCircleRadius, outerCircleReversePaint);

            // Sighter outlines: the arc's radius circle, the colour band's radius circle, and the
            // tap square that OnTouchEvent tests.
            if(displaySighter)
            {
                digitalValueRectangle = new SKRect(0 - (yAxisLabelWidth / 2), 0 - (yAxisLabelWidth / 2), (yAxisLabelWidth / 2), (yAxisLabelWidth / 2));

                canvas.DrawCircle(0, 0, radius, outerCircleFillPaint);
                canvas.DrawCircle(0, 0, yAxisLabelWidth, outerCircleFillPaint);
                canvas.DrawRect(digitalValueRectangle, outerCircleFillPaint);
            }

            // draw units
            if (!string.IsNullOrEmpty(_units))
            {
                SkiaSharp.SKRect bounds = new SkiaSharp.SKRect();
                yAxisUnitPaint.MeasureText(_units, ref bounds);
                float strHeight = bounds.Top - bounds.Bottom;
                float strWidth = bounds.Right - bounds.Left;

                // Units sit just above the pivot, at 19% of the band radius, centred horizontally.
                canvas.DrawText(_units, 0 - strWidth / 2, 0 - (yAxisLabelWidth * 0.19f) - (strHeight / 2), yAxisUnitPaint);
            }

            // draw description
            if (!string.IsNullOrEmpty(descriptionExtra))
            {
                SkiaSharp.SKRect bounds = new SkiaSharp.SKRect();
                yAxisUnitPaint.MeasureText(descriptionExtra, ref bounds);

                float strHeight = bounds.Top - bounds.Bottom;
                float strWidth = bounds.Right - bounds.Left;

                // The extra description is higher, at 66% of the band radius, and uses the units
                // paint.
                canvas.DrawText(descriptionExtra, 0 - strWidth / 2, 0 - (yAxisLabelWidth * 0.66f) - (strHeight / 2), yAxisUnitPaint);
            }

            canvas.Restore();

            // Needle geometry depends on yAxisLabelWidth computed above, so it is rebuilt together
            // with the face.
            CalculateLinePoints();
            #endregion
        }

        /// <summary>
        /// Each frame copies the cached face and then draws the parts that change. It relies on
        /// Init having created bm and the needle points.
        /// </summary>
        protected override void OnDraw(SKSurface surface, SKImageInfo info)
        {
            base.OnDraw(surface, info);

            var canvas = surface.Canvas;
            // The bitmap is placed so that its pivot lands on (centerX, centerY), where
            // DrawGaugeValue draws the needle.
            canvas.DrawBitmap(bm, bitmapX, bitmapY, null);
            DrawGaugeValue(canvas);
        }

        /// <summary>
        /// Draws the readout, title and needle around the pivot in view coordinates. These change
        /// with the value or with per-frame properties.
        /// </summary>
        private void DrawGaugeValue(SKCanvas canvas)
        {
            canvas.Save();
            // Translating to the pivot lets all text offsets and needle points be given relative
            // to the centre.
            canvas.Translate(centerX, centerY);

            // draw gauge value
            if (DisplayDigitalValue)
            {
                SkiaSharp.SKRect gaugeValueBounds = new SkiaSharp.SKRect();

                // The raw DigitalValue is shown, not the clamped GaugeValue, scaled by Multiplier
                // and formatted with StringFormat.
                string DigitalValueText = string.Format(stringFormat, (DigitalValue * units));
                gaugeDigitalValuePaint.MeasureText(DigitalValueText, ref gaugeValueBounds);
                float strDigitalWidth = gaugeValueBounds.Right - gaugeValueBounds.Left;
                float strDigitalHeight = gaugeValueBounds.Top - gaugeValueBounds.Bottom;

                // The readout sits above the pivot at 40% of the band radius, between the units
                // and the extra description.
                canvas.DrawText(DigitalValueText, 0 - (strDigitalWidth / 2), (0 - yAxisLabelWidth) * 0.4f - (strDigitalHeight / 2), gaugeDigitalValuePaint);
            }

            // draw title
            SkiaSharp.SKRect bounds = new SkiaSharp.SKRect();
            gaugeTitlePaint.MeasureText(title, ref bounds);
            float strWidth = bounds.Right - bounds.Left;
            float strHeight = bounds.Top - bounds.Bottom;

            // The title sits below the pivot, centred in the strip that Init reserves under the
            // arc.
            canvas.DrawText(title, 0 - strWidth / 2, 0 + strokeWidth / 2 - strHeight / 2, gaugeTitlePaint);

            // rotate the pointer to the gauge value
            var angle = (GaugeValue - (_lowestValue > 0 ? _lowestValue : 0)) / (_highestValue - _lowestValue) * _sweepAngle - 90;
            // Angle = (GaugeValue - positive lower bound) / range * sweep - 90, with 0 meaning
            // straight up. For labels 0..100 at value 25 that is -45. A negative-scale value is
            // already shifted, so on -40..40 a reading of 0 is stored as 40 and gives 0 degrees.
            canvas.RotateDegrees(angle);

            // A new paint is made and disposed on each frame; only the outline of the two closed
            // triangles and their fill are drawn.
            using (var pointerPaint = new SKPaint
            {
                Color = SKColors.White,
                IsAntialias = true,
                StrokeWidth = 2,
                StrokeCap = SKStrokeCap.Round,
                Style = SKPaintStyle.StrokeAndFill,
            })
            {
                using (var pointerPath = new SKPath())
                {
                    // Each triangle runs from the pivot to its base corner and on to the tip;
                    // Close adds the edge back to the pivot.
                    pointerPath.MoveTo(digitalValuePointer1Points[0], digitalValuePointer1Points[1]);
                    pointerPath.LineTo(digitalValuePointer1Points[2], digitalValuePointer1Points[3]);
                    pointerPath.LineTo(digitalValuePointer1Points[4], digitalValuePointer1Points[5]);
                    pointerPath.Close();
                    canvas.DrawPath(pointerPath, pointerPaint);
                }

                using (var pointerPath = new SKPath())
                {
                    pointerPath.MoveTo(digitalValuePointer2Points[0], digitalValuePointer2Points[1]);
                    pointerPath.LineTo(digitalValuePointer2Points[2], digitalValuePointer2Points[3]);
                    pointerPath.LineTo(digitalValuePointer2Points[4], digitalValuePointer2Points[5]);
                    pointerPath.Close();
                    canvas.DrawPath(pointerPath, pointerPaint);
                }
            }
            canvas.Restore();
        }
        #endregion

        #region TouchEvents
        /// <summary>
        /// Handles taps on the square around the pivot. A hit is checked only on a finger going
        /// down; other actions and misses go to the base handler.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            var evt = e;
            int pointerIndex = evt.ActionIndex;
            var touchPoint = new SKPoint(evt.GetX(pointerIndex), evt.GetY(pointerIndex));
            // Inverting the translation to the pivot maps the touch point into pivot-relative
            // coordinates, the same frame used for the tap square.
            var touchMatrix = SKMatrix.MakeTranslation(centerX, centerY);
            touchMatrix.TryInvert(out touchMatrix);
            var gaugePoint = touchMatrix.MapPoint(touchPoint);
            // Square of side yAxisLabelWidth centred on the pivot, half the band's diameter.
            digitalValueRectangle = new SKRect(0 - (yAxisLabelWidth / 2), 0 - (yAxisLabelWidth / 2), (yAxisLabelWidth / 2), (yAxisLabelWidth / 2));

            bool gaugeContains = false;
            var action = e.ActionMasked;
            // ActionIndex picks the finger that caused the event, so a second finger landing is
            // tested at its own position.
            if (action == MotionEventActions.Down || action == MotionEventActions.PointerDown)
            {
                gaugeContains = digitalValueRectangle.Contains(gaugePoint);
            }

            // Events outside the square, and any action other than a press, go to the base
            // handler.
            if (!gaugeContains)
                return base.OnTouchEvent(e);

            // Fuel-economy gauges ask to go full screen. Other types ask to be replaced and then
            // updated, in that order.
            if (GaugeType == SemiCircularGaugeType.FuelEconomyMetric
                || GaugeType == SemiCircularGaugeType.FuelEconomyImperialGB
                || GaugeType == SemiCircularGaugeType.FuelEconomyImperialUS)
            {
                fullScreenRequest();
            }
            else
            {
                replaceGaugeRequest();
                updateGauge();
            }
            // The press is consumed so the parent does not also handle it.
            return true;
        }

        /// <summary>
        /// The event carries the gauge type and the view's index among its parent's children.
        /// Nothing is raised while the view has no parent.
        /// </summary>
        private void replaceGaugeRequest()
        {
            ViewGroup parentViewGroup = (ViewGroup)Parent;

            if (parentViewGroup != null)
            {
                int index = parentViewGroup.IndexOfChild(this);
                ReplaceGaugeRequestReceived?.Invoke(this, new ReplaceGaugeRequestEventArgs(GaugeType, index));
            }
        }

        private void fullScreenRequest()
        {
            FullScreenRequestReceived?.Invoke(this, new FullScreenRequestEventArgs(GaugeType));
        }

        /// <summary>
        /// Raised right after the replace request, with the gauge type.
        /// </summary>
        private void updateGauge()
        {
            UpdateGaugeRequestReceived?.Invoke(this, new UpdateGaugeRequestEventArgs(GaugeType));
        }
        #endregion

        #region Misc Methods
        /// <summary>
        /// The flag is set first so any animator frame arriving during teardown skips Invalidate.
        /// The cached bitmap and paints are then released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            isDisposed = true;
            base.Dispose(disposing);
            DisposeRender();
            DisposePaints();
        }

        /// <summary>
        /// Stops the running animator so it no longer writes GaugeValue after the view leaves the
        /// window.
        /// </summary>
        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            CancelAnimation();
        }

        /// <summary>
        /// Null-conditional calls let this run even when the constructor that skips initialisation
        /// left the paints unset.
        /// </summary>
        private void DisposePaints()
        {
            sweepGreyPaint?.Dispose();
            sweepGrey?.Dispose();
            sweepPaintGreen?.Dispose();
            sweepPaintAmber?.Dispose();
            sweepPaintRed?.Dispose();
            outerCircleFillPaint?.Dispose();
            yAxisLabelPaint?.Dispose();
            gaugeTitlePaint?.Dispose();
            yAxisUnitPaint?.Dispose();
            gaugeDigitalValuePaint?.Dispose();
            yAxisTicksPaint?.Dispose();
        }

        /// <summary>
        /// Nulling bm after Dispose makes a second call do nothing, since Init and Dispose can both
        /// reach here.
        /// </summary>
        private void DisposeRender()
        {
            if (bm != null)
            {
                bm.Dispose();
                bm = null;
                Android.Util.Log.Verbose(TAG, "Disposed Render");
            }
        }

        /// <summary>
        /// Converts degrees to radians for Math.Cos and Math.Sin; 270 degrees becomes 3π/2.
        /// </summary>
        double DegreeToRad(double angle)
        {
            return angle * Math.PI / 180;
        }

        /// <summary>
        /// Returns the average per-label width: the label text plus the label text again, or, for
        /// Tacho, the label with "x1000" appended plus the label text. Example: two labels each 40
        /// pixels wide on a non-Tacho gauge sum to 160 and return 80.
        /// </summary>
        float ConvertLabelWidth()
        {
            float maxWidth = 0f;

            if (_labels != null)
            {
                for (var i = 0; i < _labels.Count; i++)
                {
                    // Tacho labels are measured with the "x1000" suffix appended.
                    if (GaugeType != SemiCircularGaugeType.Tacho)
                        maxWidth += yAxisLabelPaint.MeasureText(_labels[i].ToString());
                    else
                        maxWidth += yAxisLabelPaint.MeasureText(_labels[i].ToString() + "x1000");

                    maxWidth += yAxisLabelPaint.MeasureText(_labels[i].ToString());
                }
            }

            // A zero total, from no labels or only empty measurements, returns 0 and never divides
            // by the label count.
            if (maxWidth > 0)
            {
                return maxWidth / _labels.Count;
            }
            else
                return 0f;
        }
        #endregion

        /// <summary>
        /// Moves the needle to value over _animationInterval with an ease-in-out curve and returns
        /// the running animator. Each frame goes through AnimateValue to the GaugeValue setter,
        /// which clamps and redraws.
        /// </summary>
        public ValueAnimator UpdateValue(float value)
        {
            // Only one animation runs at a time: the previous one is cancelled and unhooked before
            // the new one starts.
            CancelAnimation();
            // On a negative scale, GaugeValue is set to the target at once. animStart then turns
            // the clamped stored target back into scale units, so the animator starts there rather
            // than at the previous reading.
            if (_lowestValue < 0) //negative scale
            {
                GaugeValue = value;
                animStart = GaugeValue - Math.Abs(_lowestValue);
            }
            else
            {
                // On a non-negative scale the stored value is already in scale units, so the
                // animation starts from the current clamped reading.
                animStart = GaugeValue;
            }
            // Animated values are in scale units; the setter applies the shift and clamp on every
            // frame.
            var animator = ValueAnimator.OfFloat(animStart, value);
            animator.SetInterpolator(new AccelerateDecelerateInterpolator());
            // 400 ms when the speed is Slow, otherwise 200 ms.
            animator.SetDuration(_animationInterval);
            animator.StartDelay = 0;
            animator.Update += AnimateValue;
            _valueAnimator = animator;
            animator.Start();

            // Returning the animator lets a caller attach listeners or cancel it.
            return animator;
        }

        /// <summary>
        /// Starting point of the most recent animation, in scale units.
        /// </summary>
        float animStart;
        // Event handler for Animator's Update event.
        void AnimateValue(object sender, AnimatorUpdateEventArgs e)
        {
            // Writing through the setter also refreshes the digital readout while it is shown, so
            // the text follows the needle.
            GaugeValue = (float)e.Animation.AnimatedValue;
        }

        /// <summary>
        /// Cancels the current animator and unhooks the handler, so a cancelled animator cannot
        /// keep driving GaugeValue. It does nothing when no animation is set.
        /// </summary>
        void CancelAnimation()
        {
            if (_valueAnimator != null)
            {
                _valueAnimator.Cancel();
                // The handler is removed after Cancel and the field cleared, so a later call finds
                // nothing to cancel.
                _valueAnimator.Update -= AnimateValue;
                _valueAnimator = null;
            }
            
        }
    }
}
