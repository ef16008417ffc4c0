// Substituto do programa de serviços ADM (stand-in): não é o melvelin.service.exe real. Publica
// melvelin.remoting.Servico em tcp://localhost:<porta>/servicos_adm e registra cada Inicializacao
// recebida em melvelin.service.log, na pasta de trabalho; não executa serviço nenhum.
using System;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;

namespace melvelin.remoting
{
    [Serializable]
    public class Inicializacao
    {
        public int PID { get; set; }
        public int ID_Empresa { get; set; }
        public int ID_Usuario { get; set; }
        public string con_Database { get; set; }
        public string con_Host { get; set; }
        public string con_Senha { get; set; }
        public string con_Usuario { get; set; }
        public string con_Provider { get; set; }
    }

    public class Servico : MarshalByRefObject
    {
        /// <summary>Registra a inicialização recebida (sem a senha).</summary>
        public void InicializaServicos(Inicializacao inicializacao)
        {
            File.AppendAllText("melvelin.service.log", String.Format("{0:s} PID {1} Empresa {2} Usuario {3} Banco {4} Host {5} Login {6} Provedor {7}{8}",
                DateTime.Now, inicializacao.PID, inicializacao.ID_Empresa, inicializacao.ID_Usuario, inicializacao.con_Database,
                inicializacao.con_Host, inicializacao.con_Usuario, inicializacao.con_Provider, Environment.NewLine));
        }
    }

    static class Program
    {
        /// <summary>melvelin.service.exe &lt;porta&gt;</summary>
        static void Main(string[] args)
        {
            ChannelServices.RegisterChannel(new TcpChannel(int.Parse(args[0])), false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(Servico), "servicos_adm", WellKnownObjectMode.Singleton);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
