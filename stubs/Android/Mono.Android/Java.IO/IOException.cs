// Stand-in for Mono.Android: Java.IO.IOException, a failed read or write of a stream or socket.
namespace Java.IO
{
    public partial class IOException : System.Exception
    {
        public IOException()
        {
        }

        public IOException(string message)
            : base(message)
        {
        }
    }
}
