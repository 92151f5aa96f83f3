/*
 * Reads an encrypted settings line from the ini file at PathSettings.ConfigFilePath, decrypts it
 * with AES, and stores the server and port it holds in PathSettings. LoadSettings takes the first
 * line containing "encryption" and uses the text after its first '='. It decrypts that text,
 * splits it on commas, and takes each entry's value after ':'. Decrypt builds an AES-CBC decryptor
 * whose key is derived from the passphrase and salt set in the constructor.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using AppPaths;

namespace ConfigCrypto
{
  class ConfigReader
  {

    private string iv;
    private string passphrase;
    private string salt;

    public void LoadSettings()
    {
      var encryptedValue = "";
      var lines = System.IO.File.ReadAllLines(PathSettings.ConfigFilePath);
      if (lines.Length != 0)
      {

        foreach (string line in lines)
        {
          // Only the first matching line is used; the break below ends the scan even if its value
          // is empty.
          if (line.Contains("encryption"))
          {
            int separatorIndex = line.IndexOf('=');
            // Without an '=', IndexOf gives -1, the increment makes it 0, and the whole line is
            // taken as the value.
            encryptedValue = line.Substring(++separatorIndex).Trim();
            if (encryptedValue.Length > 0)
            {
              string[] entries = Decrypt(encryptedValue).Split(',');
              foreach (string entry in entries)
              {
                // An entry such as "username":"srv" splits into two parts, and srv, with its
                // quotes removed, becomes the server.
                if (entry.Contains("username"))
                {
                  string[] userParts = entry.Split(':');
                  PathSettings.SetDatabaseServer(userParts[1].Trim().Replace("\"", ""));

                }
                if (entry.Contains("password"))
                {

                  string[] passwordParts = entry.Split(':');
                  PathSettings.SetDatabasePort(passwordParts[1].Trim().Replace("\"", ""));

                }
                // Checks the values stored in PathSettings, so values left from an earlier call
                // also stop the loop.
                if (!string.IsNullOrEmpty(PathSettings.GetDatabaseServer()) & !string.IsNullOrEmpty(PathSettings.GetDatabasePort()))
                {
                  break;
                }
              }

            }
            break;
          }
        }
      }
    }

    private string Decrypt(string cypherText)
    {

      using (AesCryptoServiceProvider aesProvider = new AesCryptoServiceProvider())
      {
        ICryptoTransform decryptor = CreateTransform(aesProvider, false); //createDecryptor
        var cypherBytes = Convert.FromBase64String(cypherText);
        // Invalid base64 throws FormatException, and a wrong key or bad padding throws
        // CryptographicException.
        return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cypherBytes, 0, cypherBytes.Length));
      }


    }
    private ICryptoTransform CreateTransform(AesCryptoServiceProvider aes, bool encripta = true)
    {

      aes.Mode = CipherMode.CBC;
      aes.Padding = PaddingMode.PKCS7;

      // PBKDF2 with 65536 iterations; the 16 bytes taken give an AES-128 key.
      var rfc2898DeriveBytes = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(passphrase), Encoding.UTF8.GetBytes(salt), 65536);
      byte[] key = rfc2898DeriveBytes.GetBytes(16);

      // The IV string must encode to exactly 16 UTF-8 bytes, or setting it throws.
      aes.IV = Encoding.UTF8.GetBytes(iv);

      aes.Key = key;

      if (encripta)
        return aes.CreateEncryptor();
      else
        return aes.CreateDecryptor();
    }





    public ConfigReader()
    {
      iv = "<IV_PLACEHOLDER>";
      passphrase = "<PASSPHRASE_PLACEHOLDER>";
      salt = "<SALT_PLACEHOLDER>";
    }

  }
}
