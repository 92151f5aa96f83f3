using System;
using ConfigCrypto;

namespace Cliente_Saldo
{
  class Program
  {
    /// <summary>
    /// Reads the settings, connects and writes one line a client; on an error, writes its message
    /// to standard error and returns 1.
    /// </summary>
    internal static int Main()
    {
      try
      {
        new ConfigReader().LoadSettings();
        ConexaoNpgSql.CriarConexao();
        foreach (Cliente_TO cliente in new Dados().LoadClients())
        {
          Console.WriteLine(string.Join(" | ", cliente.codigo, cliente.logradouro, cliente.complemento, cliente.numero, cliente.bairro, cliente.cidade, cliente.telefone, cliente.observacao));
        }
        return 0;
      }
      catch (Exception ex)
      {
        Console.Error.WriteLine(ex.Message);
        return 1;
      }
    }
  }
}
