/*
 * Loads client address records from a PostgreSQL database over one shared static connection.
 * ConexaoNpgSql builds that connection from the server and port held in PathSettings. CriarConexao
 * must therefore run after those values are set and before any other member, since the others read
 * the connection's State and would throw on a null connection. Dados.LoadClients opens the
 * connection when needed, reads each client joined with its city name into Cliente_TO objects, and
 * closes the connection afterwards.
 */
using Npgsql;
using System;
using System.Collections.Generic;
using System.Data;

namespace Cliente_Saldo
{
  public class Cliente_TO
  {
    public string codigo { get; set; }
    public string logradouro { get; set; }
    public string complemento { get; set; }
    public string numero { get; set; }
    public string bairro { get; set; }
    public string cidade { get; set; }
    public string telefone { get; set; }
    public string observacao { get; set; }
  }

  public static class ConexaoNpgSql
  {
    /// <summary>
    /// Shared by every caller, and replaced by a new instance each time CriarConexao runs.
    /// </summary>
    private static NpgsqlConnection connection;
    private static string connectionString = "";
    public static string NomeEmpresa { get; set; }


    public static void CriarConexao()
    {
      // Server and port are interpolated as they stand, so a null value becomes empty text in the
      // connection string.
      connectionString = $@"Server={AppPaths.PathSettings.GetDatabaseServer()};Port={AppPaths.PathSettings.GetDatabasePort()};Database=eveo; User Id=postgres; Password=<DB_PASSWORD>; Minimum Pool Size=100;  Maximum Pool Size=10000; Cancellation Timeout = -1; Command Timeout= 600; Timeout = 600";


      connection = new NpgsqlConnection(connectionString);
    }

    public static NpgsqlConnection Conexao
    {
      get { return connection; }
    }


    public static bool Conexao_Aberta()
    {
      return connection.State == System.Data.ConnectionState.Open;
    }

    public static void Ativa_Testar_Conexao()
    {
      bool notOpen = (connection.State != ConnectionState.Open);
      bool notExecuting = (connection.State != ConnectionState.Executing);
      try
      {
        // Open is called for any state other than Open or Executing, such as Closed.
        if ((notOpen) && (notExecuting))
        {
          connection.Open();
        }
      }
      catch (Exception ex)
      {
        // Only the message of the original error is kept; its type and stack are not passed on.
        throw new Exception($"Não foi possível abrir a conexão com o banco de dados. {ex.Message}");
      }
    }

    public static void FecharConexao()
    {
      // Close errors are swallowed so that, when this is called from a finally block, it cannot
      // replace an exception already in flight.
      try
      {
        connection.Close();
      }
      catch
      {
      }
    }

  }

  public class Dados
  {


    internal List<Cliente_TO> LoadClients()
    {

      List<Cliente_TO> clients = new List<Cliente_TO>();

      // This open sits outside the try, so if it fails the finally block that closes the
      // connection does not run.
      ConexaoNpgSql.Ativa_Testar_Conexao();
      string query = "SELECT cliente.codigo, cliente.logradouro, cliente.complemento, cliente.numero, cliente.bairro, cidade.cidade, cliente.telefone, cliente.observacao " +
          "FROM cliente " +
          "inner join cidade on cidade.cidade_id = cliente.cidade_id ";

      try
      {
        using (NpgsqlCommand command = new NpgsqlCommand(query, ConexaoNpgSql.Conexao))
        {

          NpgsqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.Default);

          if (reader.HasRows)
          {

            while (reader.Read())
            {

              // A row whose conversion throws is skipped without notice, and the remaining rows
              // still load.
              try
              {
                Cliente_TO client = new Cliente_TO();

                // A database NULL reads as DBNull, whose ToString gives an empty string, so no
                // property ends up null.
                client.codigo = reader["codigo"].ToString();
                client.logradouro = reader["logradouro"].ToString();
                client.complemento = reader["complemento"].ToString();
                client.numero = reader["numero"].ToString();
                client.bairro = reader["bairro"].ToString();
                client.cidade = reader["cidade"].ToString();
                client.telefone = reader["telefone"].ToString();
                client.observacao = reader["observacao"].ToString();

                clients.Add(client);
              }
              catch (Exception)
              {
              }
            }
          }

          reader.Close();
        }
      }
      finally
      {
        // The connection is closed after each load, even when it fails, which also closes the reader,
        // so every call reopens it.
        ConexaoNpgSql.FecharConexao();
      }

      // Returns an empty list when the join yields no rows.
      return clients;

    }



  }
}
