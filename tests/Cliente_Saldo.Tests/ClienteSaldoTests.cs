/*
 * Tests for Cliente_Saldo against a local PostgreSQL database, plus the ConfigReader and
 * ConexaoNpgSql it uses. The constructor clears codes 9001 to 9003, then inserts city 9001 and
 * three clients: one complete, one with only a city, and one whose city does not exist. It then
 * clears the server and port settings. Tests write an encrypted settings file, run Main with the
 * console redirected, or call LoadSettings, the connection methods or LoadClients directly.
 * Dispose clears the rows again and deletes the settings file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using AppPaths;
using ConfigCrypto;
using Npgsql;
using Xunit;

namespace Cliente_Saldo.Tests
{
  /// <summary>
  /// Runs against the local database eveo (README's setup). Each test gets its own rows, codes
  /// 9001 to 9003, and its own settings file at PathSettings.ConfigFilePath.
  /// </summary>
  public class ClienteSaldoTests : IDisposable
  {
    /// <summary>
    /// The configured path uses backslashes; swapping them for the platform separator lets it
    /// resolve where the separator is '/'.
    /// </summary>
    private static readonly string SettingsFile = PathSettings.ConfigFilePath.Replace('\\', Path.DirectorySeparatorChar);

    public ClienteSaldoTests()
    {
      // Clears rows left by an earlier run, so they do not clash with the inserts below.
      ApagarLinhas();
      Executar("INSERT INTO cidade (cidade_id, cidade) VALUES (@p0, @p1)", 9001, "Cidade Teste");
      Executar("INSERT INTO cliente (codigo, logradouro, complemento, numero, bairro, cidade_id, telefone, observacao) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
        9001, "Rua A", "Casa", "10", "Centro", 9001, "41 3333-0000", "Cliente antigo");
      // Every column but codigo and cidade_id is left null, for the LoadClients test that expects
      // nulls back as "".
      Executar("INSERT INTO cliente (codigo, cidade_id) VALUES (@p0, @p1)", 9002, 9001);
      // No row inserts city 9999, so LoadClients is expected to leave this client out.
      Executar("INSERT INTO cliente (codigo, logradouro, cidade_id) VALUES (@p0, @p1, @p2)", 9003, "Sem cidade", 9999);
      // As when the program starts: LoadSettings stops at the first entry once both values are set.
      PathSettings.SetDatabaseServer(null);
      PathSettings.SetDatabasePort(null);
    }

    public void Dispose()
    {
      ApagarLinhas();
      File.Delete(SettingsFile);
    }

    // Points the shared connection back at the local database first: a test may point it elsewhere.
    private static void ApagarLinhas()
    {
      PathSettings.SetDatabaseServer("localhost");
      PathSettings.SetDatabasePort("5432");
      ConexaoNpgSql.CriarConexao();
      // BETWEEN is inclusive, so this covers all three clients; they go before the city they refer
      // to.
      Executar("DELETE FROM cliente WHERE codigo BETWEEN @p0 AND @p1", 9001, 9003);
      Executar("DELETE FROM cidade WHERE cidade_id = @p0", 9001);
    }

    private static void Executar(string sql, params object[] valores)
    {
      ConexaoNpgSql.Ativa_Testar_Conexao();
      using (NpgsqlCommand command = new NpgsqlCommand(sql, ConexaoNpgSql.Conexao))
      {
        for (int i = 0; i < valores.Length; i++)
        {
          command.Parameters.AddWithValue("p" + i, valores[i]);
        }
        command.ExecuteNonQuery();
      }
      ConexaoNpgSql.FecharConexao();
    }

    /// <summary>
    /// Encrypts through ConfigReader's own transform, as the installer's file holds it.
    /// </summary>
    private static string Encriptar(string texto)
    {
      using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
      {
        // GetMethod returns null if no non-public instance method of this name exists, and Invoke
        // then throws.
        MethodInfo createTransform = typeof(ConfigReader).GetMethod("CreateTransform", BindingFlags.NonPublic | BindingFlags.Instance);
        ICryptoTransform encryptor = (ICryptoTransform)createTransform.Invoke(new ConfigReader(), new object[] { aes, true });
        byte[] bytes = Encoding.UTF8.GetBytes(texto);
        return Convert.ToBase64String(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
      }
    }

    /// <summary>
    /// File.WriteAllLines does not create missing directories, hence CreateDirectory first.
    /// </summary>
    private static void EscreverConfiguracao(params string[] linhas)
    {
      Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
      File.WriteAllLines(SettingsFile, linhas);
    }

    /// <summary>
    /// Restores both writers in finally, so later tests never write into a StringWriter from an
    /// earlier run.
    /// </summary>
    private static int RodarMain(TextWriter saida, TextWriter erro)
    {
      TextWriter outOriginal = Console.Out;
      TextWriter errorOriginal = Console.Error;
      Console.SetOut(saida);
      Console.SetError(erro);
      try
      {
        return Program.Main();
      }
      finally
      {
        Console.SetOut(outOriginal);
        Console.SetError(errorOriginal);
      }
    }

    [Fact]
    public void Main_ListsTheClientsOfTheDatabaseInTheSettings()
    {
      // The username field carries the server and the password field the port, as the LoadSettings
      // test confirms.
      EscreverConfiguracao("encryption=" + Encriptar("\"username\":\"localhost\",\"password\":\"5432\""));
      StringWriter saida = new StringWriter();

      Assert.Equal(0, RodarMain(saida, new StringWriter()));

      // The sixth column holds the city name, not cidade_id, showing LoadClients joins cidade.
      Assert.Contains("9001 | Rua A | Casa | 10 | Centro | Cidade Teste | 41 3333-0000 | Cliente antigo", saida.ToString());
    }

    [Fact]
    public void Main_WithNothingListeningOnThePort_WritesTheConnectionMessageAndReturns1()
    {
      // Port 1 has no server listening, so opening fails and Main catches it, writes the message
      // and returns 1.
      EscreverConfiguracao("encryption=" + Encriptar("\"username\":\"localhost\",\"password\":\"1\""));
      StringWriter erro = new StringWriter();

      Assert.Equal(1, RodarMain(new StringWriter(), erro));

      Assert.StartsWith("Não foi possível abrir a conexão com o banco de dados.", erro.ToString());
    }

    [Fact]
    public void LoadSettings_TakesServerAndPortFromTheFirstEncryptionLine()
    {
      // A section header, spaces around '=' and inside the quoted pairs, and a second encryption
      // line: only the first line's values must survive.
      EscreverConfiguracao("[banco]", "encryption = " + Encriptar("\"username\": \"db.local\", \"password\": \"6543\""),
        "encryption=" + Encriptar("\"username\":\"outro\",\"password\":\"1\""));

      new ConfigReader().LoadSettings();

      Assert.Equal("db.local", PathSettings.GetDatabaseServer());
      Assert.Equal("6543", PathSettings.GetDatabasePort());
    }

    [Fact]
    public void LoadSettings_WithoutAnEncryptionLine_SetsNothing()
    {
      // Relies on the constructor having set server and port to null beforehand.
      EscreverConfiguracao("[banco]", "username=localhost");

      new ConfigReader().LoadSettings();

      Assert.Null(PathSettings.GetDatabaseServer());
      Assert.Null(PathSettings.GetDatabasePort());
    }

    [Fact]
    public void Conexao_OpensOnceIsCheckedAndCloses()
    {
      // The connection was built by ApagarLinhas with localhost:5432 before the constructor
      // cleared the settings; a second call must not fail on the already open connection.
      ConexaoNpgSql.Ativa_Testar_Conexao();
      ConexaoNpgSql.Ativa_Testar_Conexao();
      Assert.True(ConexaoNpgSql.Conexao_Aberta());

      ConexaoNpgSql.FecharConexao();

      Assert.False(ConexaoNpgSql.Conexao_Aberta());
    }

    [Fact]
    public void LoadClients_JoinsTheCity_LeavesOutAnUnknownCity_AndGivesNullsAsEmpty()
    {
      // Filters to this test's codes, since the database may hold other clients.
      var clientes = new Dados().LoadClients().Where(cliente => cliente.codigo.StartsWith("900")).ToList();

      Assert.Equal(new[] { "9001", "9002" }, clientes.Select(cliente => cliente.codigo).OrderBy(codigo => codigo));
      Cliente_TO vazio = clientes.Single(cliente => cliente.codigo == "9002");
      Assert.Equal("Cidade Teste", vazio.cidade);
      Assert.Equal("", vazio.logradouro);
      Assert.Equal("", vazio.observacao);
      // LoadClients must close the connection it opened.
      Assert.False(ConexaoNpgSql.Conexao_Aberta());
    }
  }
}
