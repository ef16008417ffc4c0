/*
 * Serves files from a folder through a tiny HTTP/1.1 server on the loopback address, handling one
 * connection at a time. The constructor binds the listener and starts a background thread that
 * accepts clients forever. Each request is answered with the file named by the last segment of the
 * requested path, or with a 404.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace melvelin.Tests
{
    /// <summary>
    /// Servidor HTTP mínimo no loopback, usado como proxy (WebRequest.DefaultWebProxy): os links do
    /// programa ficam como estão e cada pedido recebe o arquivo de mesmo nome da pasta de dados.
    /// </summary>
    internal sealed class ServidorArquivos
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, and Porta reads the chosen one back.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly String pasta;

        public ServidorArquivos(String pasta)
        {
            this.pasta = pasta;
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    using (TcpClient cliente = listener.AcceptTcpClient())
                        Responde(cliente.GetStream());
                }
            }) { IsBackground = true }.Start();
        }

        public int Porta
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        private void Responde(NetworkStream rede)
        {
            StreamReader leitor = new StreamReader(rede, Encoding.ASCII);
            String pedido = leitor.ReadLine();
            // Header lines are read and discarded until the blank line that ends them.
            while (!String.IsNullOrEmpty(leitor.ReadLine())) { }

            String caminho = pedido.Split(' ')[1];
            String nome = Uri.UnescapeDataString(caminho.Substring(caminho.LastIndexOf('/') + 1));
            // The first match anywhere under pasta, subfolders included, is served. An empty name,
            // such as a path ending in '/', gives a 404.
            String arquivo = nome == "" ? null : Directory.GetFiles(pasta, nome, SearchOption.AllDirectories).FirstOrDefault();
            byte[] corpo = arquivo == null ? new byte[0] : File.ReadAllBytes(arquivo);
            byte[] cabecalho = Encoding.ASCII.GetBytes(String.Format("HTTP/1.1 {0}\r\nContent-Length: {1}\r\nConnection: close\r\n\r\n", arquivo == null ? "404 Not Found" : "200 OK", corpo.Length));
            rede.Write(cabecalho, 0, cabecalho.Length);
            rede.Write(corpo, 0, corpo.Length);
        }
    }
}
