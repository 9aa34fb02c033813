// Stand-in for Mono.Android: Android.Graphics.Color, an ARGB colour.
namespace Android.Graphics
{
    public partial struct Color
    {
        readonly int argb;

        public Color(int argb)
        {
            this.argb = argb;
        }

        public Color(byte r, byte g, byte b, byte a)
        {
            argb = (a << 24) | (r << 16) | (g << 8) | b;
        }

        public int ToArgb() => argb;

        public static Color Argb(int alpha, int red, int green, int blue) => new Color(((alpha & 0xff) << 24) | ((red & 0xff) << 16) | ((green & 0xff) << 8) | (blue & 0xff));

        public static Color Rgb(int red, int green, int blue) => Argb(255, red, green, blue);

        public static int GetRedComponent(int color) => (color >> 16) & 0xff;
        public static int GetGreenComponent(int color) => (color >> 8) & 0xff;
        public static int GetBlueComponent(int color) => color & 0xff;

        public static implicit operator int(Color color) => color.argb;

        public override string ToString() => "#" + ((uint)argb).ToString("x8");
    }
}
