// Substituto do SQL Server (stand-in): escuta TDS no endereço de loopback e abre, para cada conexão,
// uma conexão SQLite com o arquivo do banco pedido no login.
using Mono.Data.Sqlite;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace sqlserver
{
    public class ServidorTds
    {
        private readonly TcpListener listener;
        private readonly String pasta;
        internal readonly String Usuario;
        internal readonly String Senha;

        static ServidorTds()
        {
            SqliteFunction.RegisterFunction(typeof(FuncaoLen));
            SqliteFunction.RegisterFunction(typeof(FuncaoGetDate));
        }

        /// <summary>
        /// Porta 0 escolhe uma porta livre (veja Porta depois de Inicia).
        /// </summary>
        public ServidorTds(int porta, String pasta, String usuario, String senha)
        {
            listener = new TcpListener(IPAddress.Loopback, porta);
            this.pasta = pasta;
            Usuario = usuario;
            Senha = senha;
            Directory.CreateDirectory(pasta);
        }

        public int Porta
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Inicia()
        {
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient cliente;
                    try
                    {
                        cliente = listener.AcceptTcpClient();
                    }
                    catch (Exception)
                    {
                        return; // Para()
                    }
                    new Thread(() => new ConexaoTds(this, cliente).Atende()) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        public void Para()
        {
            listener.Stop();
        }

        /// <summary>
        /// Executa um script T-SQL (um só lote) no banco, criando o arquivo se faltar.
        /// </summary>
        public void ExecutaScript(String banco, String script)
        {
            using (SqliteConnection con = AbreBanco(banco, true))
            {
                foreach (String comando in TradutorSql.Traduz(script))
                {
                    using (SqliteCommand cmd = new SqliteCommand(comando, con))
                        cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Um arquivo SQLite por banco (nome sem diferença de maiúsculas, como no SQL Server); devolve
        /// null se o banco não existe e criar é false.
        /// </summary>
        internal SqliteConnection AbreBanco(String banco, bool criar)
        {
            String arquivo = Path.Combine(pasta, banco.ToLowerInvariant() + ".db");
            if (!criar && !File.Exists(arquivo))
                return null;

            // WAL: quem lê não bloqueia quem escreve (a transação que o cliente deixa aberta não trava as outras conexões).
            SqliteConnection con = new SqliteConnection("Data Source=" + arquivo + ";Journal Mode=Wal");
            con.Open();
            using (SqliteCommand cmd = new SqliteCommand("PRAGMA busy_timeout=10000", con))
                cmd.ExecuteNonQuery();
            return con;
        }
    }

    [SqliteFunction(Name = "LEN", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class FuncaoLen : SqliteFunction
    {
        /// <summary>LEN do T-SQL: sem contar os espaços do fim.</summary>
        public override object Invoke(object[] args)
        {
            if (args[0] == null || args[0] is DBNull)
                return null;
            return (long)Convert.ToString(args[0], System.Globalization.CultureInfo.InvariantCulture).TrimEnd(' ').Length;
        }
    }

    [SqliteFunction(Name = "GETDATE", Arguments = 0, FuncType = FunctionType.Scalar)]
    public class FuncaoGetDate : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }
    }
}
