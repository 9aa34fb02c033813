// Stand-in for an ELM327 v1.5 adapter plugged into a car (see README): placeholder until the stand-in is written.
namespace Elm327
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            return 0;
        }
    }
}
