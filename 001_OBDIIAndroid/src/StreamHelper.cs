using System.IO;
using System.IO.Compression;

internal static class StreamHelper
{
  // Unpacks a deflated resource stream into the destination
  public static void Inflate(System.IO.Stream source, System.IO.Stream destination)
  {
    using (var inflater = new DeflateStream(source, CompressionMode.Decompress, true))
    {
      inflater.CopyTo(destination);
    }
  }
}
