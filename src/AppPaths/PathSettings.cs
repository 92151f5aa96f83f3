using System;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Windows.Forms;
using ConfigCrypto;


namespace AppPaths
{
    /// <summary>
    /// Process-wide settings. The database values stay null until ConfigReader.LoadSettings sets
    /// them.
    /// </summary>
    class PathSettings
  {
    /// <summary>
    /// On 32-bit Windows, ProgramFilesX86 resolves to Program Files, so both paths still resolve.
    /// </summary>
    public static readonly string  LibraryPath = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), @"Emissor Eletrônico\ACBrRemote\ACBrRemote.ini");
    public static readonly string ConfigFilePath = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), @"Emissor Eletrônico\ACBrRemote\ArquivosAux\libconfigeltatra.ini");

    private static string databaseName;
    private static string databasePassword;

    public static string GetDatabaseName()
    {
      return databaseName;
    }

    internal static void SetDatabaseName(string value)
    {
      databaseName = value;
    }

    public static string GetDatabasePassword()
    {
      return databasePassword;
    }

    internal static void SetDatabasePassword(string value)
    {
      databasePassword = value;
    }

  }

}
