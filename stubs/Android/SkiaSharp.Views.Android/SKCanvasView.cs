// Stand-in for SkiaSharp.Views.Android: SKCanvasView, a view that paints with SkiaSharp on a real SKSurface of its size.
// It repaints in each layout pass of its window (Invalidate asks for one); Snapshot/SaveAsPng give its picture to the host.
using System;
using System.IO;
using Android.Content;
using Android.Runtime;
using Android.Util;
using SkiaSharp;

namespace SkiaSharp.Views.Android
{
    public partial class SKCanvasView : global::Android.Views.View
    {
        SKBitmap frame;

        public SKCanvasView(Context context) : base(context)
        {
        }

        public SKCanvasView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public SKCanvasView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected SKCanvasView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        /// <summary>Whether to draw in device-independent units (the canvas scaled by the screen's density) instead of pixels.</summary>
        public bool IgnorePixelScaling { get; set; }

        protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            OnDraw(e.Surface, e.Info);
            PaintSurface?.Invoke(this, e);
        }

        protected virtual void OnDraw(SKSurface surface, SKImageInfo info)
        {
        }

        /// <summary>Android draws the shown views after their layout: the view paints itself in the pass after it was invalidated
        /// or got a new size.</summary>
        internal override void OnLayoutPass()
        {
            base.OnLayoutPass();
            if (IsAttachedToWindow && Width > 0 && Height > 0 && (Invalidated || frame == null || frame.Width != Width || frame.Height != Height))
            {
                Invalidated = false;
                Paint();
            }
        }

        void Paint()
        {
            if (frame == null || frame.Width != Width || frame.Height != Height)
            {
                frame?.Dispose();
                frame = new SKBitmap(new SKImageInfo(Width, Height, SKImageInfo.PlatformColorType, SKAlphaType.Premul));
            }
            using (var surface = SKSurface.Create(frame.Info, frame.GetPixels(), frame.RowBytes))
            {
                surface.Canvas.Clear(SKColors.Transparent);
                SKImageInfo info = frame.Info;
                if (IgnorePixelScaling)
                {
                    float density = Resources.DisplayMetrics.Density;
                    info = info.WithSize((int)(Width / density), (int)(Height / density));
                    surface.Canvas.Scale(density);
                }
                OnPaintSurface(new SKPaintSurfaceEventArgs(surface, info));
                surface.Canvas.Flush();
            }
        }

        /// <summary>Host-only: paints the view at its laid-out size on the UI thread and returns a copy of its picture.</summary>
        public SKBitmap Snapshot()
        {
            return Snapshot(Width, Height);
        }

        /// <summary>Host-only: gives the view this size (as a layout pass would), paints it on the UI thread and returns a copy of its picture.</summary>
        public SKBitmap Snapshot(int width, int height)
        {
            if (width <= 0 || height <= 0)
            {
                throw new InvalidOperationException("The view has no size: it was not laid out; give one.");
            }
            SKBitmap copy = null;
            Action paint = () =>
            {
                if (width != Width || height != Height)
                {
                    SetFrame(Left, Top, width, height);
                }
                Paint();
                copy = frame.Copy();
            };
            if (global::Android.OS.Looper.MainLooper == null)
            {
                paint();
            }
            else
            {
                global::Android.StandIn.Host.Run(paint);
            }
            return copy;
        }

        /// <summary>Host-only: saves the view's picture at its laid-out size as a PNG file.</summary>
        public void SaveAsPng(string path)
        {
            SaveAsPng(path, Width, Height);
        }

        /// <summary>Host-only: saves the view's picture at the given size as a PNG file.</summary>
        public void SaveAsPng(string path, int width, int height)
        {
            using (var bitmap = Snapshot(width, height))
            using (var data = bitmap.Encode(SKEncodedImageFormat.Png, 100))
            using (var file = File.Create(path))
            {
                data.SaveTo(file);
            }
        }

        public override void Dispose()
        {
            Dispose(true);
            base.Dispose();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                frame?.Dispose();
                frame = null;
            }
        }
    }
}
