/// <summary>
/// Serves strings by integer key from an embedded resource, which is unpacked with
/// StreamCipher.DecryptStream and read once into a dictionary when ResourceStrings is first used.
/// The resource's name comes from DecodeText, which XORs a fixed character array with 109 ^ key.
/// </summary>
internal sealed class StringTable
{
  public static string GetString(int index)
  {
    return ResourceStrings.Instance.Lookup(index);
  }

  public static string DecodeText(int key)
  {
    var chars = "\u0015>+\"".ToCharArray();

    for(var i = chars.Length; (i -= 1) >= 0;)
      chars[i] = (char)(chars[i] ^ (109 ^ key));

    return new string(chars);
  }

  private sealed class ResourceStrings
  {
    private static readonly StringDecoder decoder = new StringDecoder(StringTable.DecodeText);

    public static readonly ResourceStrings Instance = new ResourceStrings();

    private System.Collections.Generic.Dictionary<int, string> strings;

    private ResourceStrings()
    {
      var stream = StreamCipher.DecryptStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(decoder(0)));
      var length = stream.Length;
      var reader = new System.IO.BinaryReader(stream);
      strings = new System.Collections.Generic.Dictionary<int, string>();

      while (stream.Position < length)
      {
        // Each key is the string's byte offset plus 41, XORed with 15566, so the string at offset
        // 0 gets key 15591.
        strings.Add(((int)stream.Position + 41) ^ 15566, reader.ReadString());
      }
    }

    public string Lookup(int index)
    {
      // An unknown index throws KeyNotFoundException.
      return strings[index];
    }
  }

  private delegate string StringDecoder(int key);
}
