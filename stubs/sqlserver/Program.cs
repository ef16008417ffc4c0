// Substituto do SQL Server para este projeto (stand-in): não é o SQL Server. Fala TDS com o
// System.Data.SqlClient do Mono e executa cada comando num arquivo SQLite por banco de dados.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace sqlserver
{
    static class Program
    {
        /// <summary>
        /// sqlserver.exe --port 14330 --dir dados --user sa --password senha [--database Loja --script schema.sql ...]
        /// </summary>
        static int Main(string[] args)
        {
            int porta = 14330;
            String pasta = "dados", usuario = "sa", senha = "", banco = null;
            List<String> scripts = new List<String>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": porta = int.Parse(args[i + 1]); break;
                    case "--dir": pasta = args[i + 1]; break;
                    case "--user": usuario = args[i + 1]; break;
                    case "--password": senha = args[i + 1]; break;
                    case "--database": banco = args[i + 1]; break;
                    case "--script": scripts.Add(args[i + 1]); break;
                    default:
                        Console.Error.WriteLine("Opção desconhecida: " + args[i]);
                        return 1;
                }
            }
            if (scripts.Count > 0 && banco == null)
            {
                Console.Error.WriteLine("--script precisa de --database.");
                return 1;
            }

            ServidorTds servidor = new ServidorTds(porta, pasta, usuario, senha);
            foreach (String script in scripts)
                servidor.ExecutaScript(banco, File.ReadAllText(script));
            servidor.Inicia();
            Console.WriteLine("Escutando em 127.0.0.1," + servidor.Porta + " (pasta " + Path.GetFullPath(pasta) + ")");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
