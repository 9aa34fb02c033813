// Stand-in for Microsoft.AppCenter.Crashes: ErrorAttachmentLog, a text file attached to an error report.
namespace Microsoft.AppCenter.Crashes
{
    public partial class ErrorAttachmentLog
    {
        ErrorAttachmentLog(string text, string fileName)
        {
            Text = text;
            FileName = fileName;
        }

        public string Text { get; }

        public string FileName { get; }

        public static ErrorAttachmentLog AttachmentWithText(string text, string fileName)
        {
            return new ErrorAttachmentLog(text, fileName);
        }

        public override string ToString()
        {
            return FileName + ": " + Text;
        }
    }
}
