// Stand-in for Microsoft.AppCenter: the log levels, from the most to the least verbose.
namespace Microsoft.AppCenter
{
    public enum LogLevel
    {
        Verbose = 2,
        Debug = 3,
        Info = 4,
        Warn = 5,
        Error = 6,
        Assert = 7,
        None = 99,
    }
}
