using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace mirelor
{
    /// <summary>
    /// Descrição de um servidor de banco SQL Server: o banco, o login e o nome pelo qual é guardado.
    /// </summary>
    public class Server
    {
        public String Name { get; set; }
        public String Host { get; set; }
        public String Database { get; set; }
        public String User { get; set; }
        public String Password { get; set; }

        internal String ConnectionString
        {
            get { return String.Format("Data Source={0}; Initial Catalog={1}; User Id={2}; Password={3};", Host, Database, User, Password); }
        }
    }

    /// <summary>
    /// Os servidores carregados, por nome, e o servidor padrão.
    /// </summary>
    public static class DatabaseFactory
    {
        private static readonly Dictionary<String, Server> servidores = new Dictionary<String, Server>();
        private static String padrao;
        [ThreadStatic]
        private static String padraoDaThread;

        public static Server CustomServer(String host, String database, String user, String password)
        {
            return new Server { Name = host + "." + database, Host = host, Database = database, User = user, Password = password };
        }

        /// <summary>
        /// Abre o banco do servidor e o guarda pelo nome. Lança a exceção da conexão quando o banco não abre.
        /// </summary>
        public static void LoadServer(Server server)
        {
            using (SqlConnection con = new SqlConnection(server.ConnectionString))
                con.Open();
            lock (servidores)
                servidores[server.Name] = server;
        }

        /// <summary>
        /// Torna o servidor carregado o padrão: só desta thread (porThread) ou de todas.
        /// </summary>
        public static void set_DefaultServerName(Boolean porThread, String name)
        {
            if (porThread)
                padraoDaThread = name;
            else
                padrao = name;
        }

        public static void RemoveServer(String name)
        {
            lock (servidores)
                servidores.Remove(name);
            if (padrao == name)
                padrao = null;
            if (padraoDaThread == name)
                padraoDaThread = null;
        }

        /// <summary>
        /// Conexão aberta com o servidor carregado de nome dado (o padrão quando o nome é nulo).
        /// </summary>
        public static SqlConnection GetConnection(String name)
        {
            Server server;
            lock (servidores)
            {
                if (!servidores.TryGetValue(name ?? padraoDaThread ?? padrao ?? "", out server))
                    throw new InvalidOperationException("Servidor não carregado: " + name);
            }
            SqlConnection con = new SqlConnection(server.ConnectionString);
            con.Open();
            return con;
        }
    }
}
