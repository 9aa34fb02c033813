// Stand-in for SkiaSharp.Views.Android: the arguments of SKCanvasView.PaintSurface: the surface to draw on and its size.
using System;
using SkiaSharp;

namespace SkiaSharp.Views.Android
{
    public partial class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }

        public SKImageInfo Info { get; }
    }
}
