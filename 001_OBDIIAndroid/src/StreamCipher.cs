/*
 * Unpacks a framed stream into an in-memory copy. The frame holds two flag bytes, then a
 * length-prefixed header masked with a repeating four-byte XOR pad, then a body that may be
 * AES-decrypted, inflated, both or neither. The header carries the IV and the key, so it must be
 * unmasked and parsed before the body is read from the same input. Two lookup methods map a few
 * integer indexes to constants and return -1 for anything else.
 */
using System.IO;
using System.Security.Cryptography;

internal class StreamCipher
{
  public static System.IO.MemoryStream DecryptStream(System.IO.Stream input)
  {
    System.IO.MemoryStream memoryStream;
    var reader = new System.IO.BinaryReader(input);
    System.Security.Cryptography.Aes aes = System.Security.Cryptography.Aes.Create();
    bool encrypted = reader.ReadBoolean();
    bool compressed = reader.ReadBoolean();
    // Read as unsigned 16 bits, so the header is 0 to 65535 bytes long.
    int headerLength = reader.ReadUInt16();
    var header = new byte[headerLength];
    reader.Read(header, 0, headerLength);
    byte[] pass = new byte[4];
    reader.Read(pass, 0, 4);

    for (int i = 0; i < headerLength; i++)
    {
      // Byte i is XORed with pass[i % 4], so header byte 5 uses pass[1].
      header[i] = (byte)(header[i] ^ pass[i % 4]);
    }

    var headerReader = new System.IO.BinaryReader(new System.IO.MemoryStream(header, false));
    // The leading string and flag are read only to step past them.
    headerReader.ReadString();
    headerReader.ReadBoolean();
    int ivLength = headerReader.ReadByte();
    byte[] iv = new byte[ivLength];
    headerReader.Read(iv, 0, ivLength);
    aes.IV = iv;
    int keyLength = headerReader.ReadByte();
    byte[] key = new byte[keyLength];
    headerReader.Read(key, 0, keyLength);
    aes.Key = key;

    memoryStream = new System.IO.MemoryStream();

    // The header is parsed and the key assigned in both branches, so even an unencrypted stream
    // needs a key length that Aes accepts.
    if (encrypted)
    {
      using (var cryptoStream = new System.Security.Cryptography.CryptoStream(input, aes.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Read))
      {
        if (compressed)
          StreamHelper.Inflate(cryptoStream, memoryStream);
        else
          CopyStream(cryptoStream, memoryStream);
      }
    }
    else
    {
      if (compressed)
        StreamHelper.Inflate(input, memoryStream);
      else
        CopyStream(input, memoryStream);
    }

    // Rewinds so that callers read the result from its start.
    memoryStream.Position = 0L;
    return memoryStream;
  }

  private static void CopyStream(System.IO.Stream source, System.IO.Stream destination)
  {
    byte[] buffer = new byte[4096];
    int bytesRead;
    while ((bytesRead = source.Read(buffer, 0, buffer.Length)) > 0)
    {
      destination.Write(buffer, 0, bytesRead);
    }
  }

  internal static int GetCipherConstant(int index)
  {
    switch (index)
    {
      case 78:
        return 2;
      case 79:
        return 1;
      case 82:
        return 17;
      case 83:
        return 4;
      case 84:
        return 3;
      case 85:
        return 0;
      case 86:
        return 8;
      case 87:
        return 20;
      default:
        return -1;
    }
  }

  internal static int GetAlternateConstant(int index)
  {
    switch (index)
    {
      case 80:
        return 7;
      case 81:
        return 5;
      case 88:
        return 6;
      default:
        return -1;
    }
  }
}
