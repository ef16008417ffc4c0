using sqlserver;
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Xunit;

namespace melvelin.Tests
{
    /// <summary>
    /// O substituto do SQL Server numa porta livre, com uma pasta temporária e o banco "Loja" criado
    /// por database/schema.sql. Cada teste limpa as tabelas que usa.
    /// </summary>
    public sealed class Banco : IDisposable
    {
        public const String Nome = "Loja", Usuario = "sa", Senha = "Senha123";

        private readonly ServidorTds servidor;
        private readonly String pasta = Path.Combine(Path.GetTempPath(), "melvelin-" + Guid.NewGuid().ToString("N"));

        public Banco()
        {
            servidor = new ServidorTds(0, pasta, Usuario, Senha);
            servidor.ExecutaScript(Nome, File.ReadAllText(Path.Combine(Raiz, "database", "schema.sql")));
            servidor.Inicia();
        }

        /// <summary>Data Source no formato host,porta do SqlClient.</summary>
        public String Servidor
        {
            get { return "localhost," + servidor.Porta; }
        }

        public static String Raiz
        {
            get
            {
                String pasta = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(pasta, "melvelin.slnx")))
                    pasta = Path.GetDirectoryName(pasta.TrimEnd('/'));
                return pasta;
            }
        }

        /// <summary>Executa os comandos (com parâmetros @p0, @p1...) e devolve o primeiro valor do último.</summary>
        public object Executa(String sql, params object[] valores)
        {
            DataTable tabela = Consulta(sql, valores);
            return tabela.Rows.Count > 0 && tabela.Columns.Count > 0 ? tabela.Rows[0][0] : null;
        }

        public DataTable Consulta(String sql, params object[] valores)
        {
            using (SqlConnection con = new SqlConnection(String.Format("Data Source={0}; Initial Catalog={1}; User Id={2}; Password={3};", Servidor, Nome, Usuario, Senha)))
            {
                con.Open();
                SqlCommand cmd = new SqlCommand(sql, con);
                for (int i = 0; i < valores.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, valores[i]);
                DataTable tabela = new DataTable();
                tabela.Load(cmd.ExecuteReader());
                return tabela;
            }
        }

        public void Dispose()
        {
            servidor.Para();
        }
    }

    [CollectionDefinition("Banco")]
    public class ColecaoBanco : ICollectionFixture<Banco> { }
}
