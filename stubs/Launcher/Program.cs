// The start: does the Android host's part for the app (see README): placeholder until the host is written.
namespace Launcher
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            return 0;
        }
    }
}
