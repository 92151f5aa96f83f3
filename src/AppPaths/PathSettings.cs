/*
 * Holds the fixed paths of two ini files under the 32-bit Program Files folder, plus the database
 * server and port that ConfigReader fills in and the connection code reads.
 */
using System;
using System.IO;


namespace AppPaths
{
    class PathSettings
  {
    /// <summary>
    /// ProgramFilesX86 resolves to the "Program Files (x86)" folder on 64-bit Windows.
    /// </summary>
    public static readonly string  LibraryPath = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), @"Emissor Eletrônico\ACBrRemote\ACBrRemote.ini");
    public static readonly string ConfigFilePath = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), @"Emissor Eletrônico\ACBrRemote\ArquivosAux\libconfigeltatra.ini");

    /// <summary>
    /// Both stay null until ConfigReader.LoadSettings sets them, so ConexaoNpgSql.CriarConexao must
    /// run after it.
    /// </summary>
    private static string databaseServer;
    private static string databasePort;

    public static string GetDatabaseServer()
    {
      return databaseServer;
    }

    internal static void SetDatabaseServer(string value)
    {
      databaseServer = value;
    }

    public static string GetDatabasePort()
    {
      return databasePort;
    }

    internal static void SetDatabasePort(string value)
    {
      databasePort = value;
    }

  }

}
