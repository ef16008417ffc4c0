/*
 * Runs as a Windows service that keeps one child process of a bundled service executable alive per
 * configured company. Each child is configured over .NET Remoting after it starts. Configuracao
 * persists the company list as XML and checks that each company's database server can be loaded.
 * Terminal registers or deactivates this machine against each company database before a company is
 * added or removed. Servico starts an AdmService per valid company, retries the invalid ones and
 * later drops them, and a timer repeats the validation. ServidorRPC exposes RegistraEmpresa and
 * RemoveEmpresa on a local TCP channel, so the list can be changed while the service runs.
 */
using melvelin.entitys;
using melvelin.entitys.@base;
using melvelin.remoting;
using melvelin.servicowindows.comum;
using fenmero;
using syvivio.Autenticacao;
using syvivio.Software;
using fenletia;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.ServiceProcess;
using System.Threading;
using System.Xml.Serialization;

namespace melvelin.servicowindows
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            // ServiceBase.Run blocks and hands control to the Service Control Manager, which then
            // calls OnStart and OnStop on the Servico instance.
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[]
            {
                new Servico()
            };
            ServiceBase.Run(ServicesToRun);
        }
    }

    /// <summary>
    /// Static helpers that own the persisted company list; every change reads the whole file, edits
    /// the list and rewrites it.
    /// </summary>
    internal class Configuracao
    {
        public static retRetorno IncluiEmpresa(Empresa empresa)
        {
            retRetorno retorno = new retRetorno
            {
                Sucesso = true
            };

            try
            {
                // The terminal is activated in registration mode before anything is saved, so a
                // company whose activation fails is never written to the configuration.
                retorno = Terminal.AtivaTerminal(empresa, true);
                if (!retorno.Sucesso)
                    return retorno;

                List<Empresa> empresas = RetornaConfig();

                // Entries are matched with Empresa.Equals; a company already in the list skips the
                // database lookup and the rewrite and reports success.
                if (!empresas.Any(p => p.Equals(empresa)))
                {
                    mirelor.Server server = mirelor.DatabaseFactory.CustomServer(empresa.EnderecoServidor, empresa.NomeBanco, "sa", empresa.Senha);
                    mirelor.DatabaseFactory.LoadServer(server);
                    // The first tblUsuariosBase row found for the Criptografar result of a fixed
                    // string gives ID_UsuarioSA, which ConfiguraServicosAdm later sends to the
                    // child as ID_Usuario; if no row is found the field keeps its existing value.
                    var usuario = tblUsuariosBase.FindByNM(Password.Criptografar("SA"), false, server.Name).FirstOrDefault();
                    if (usuario != null)
                        empresa.ID_UsuarioSA = usuario.ID;
                    // The server is registered with mirelor.DatabaseFactory only for this lookup
                    // and is removed straight after.
                    mirelor.DatabaseFactory.RemoveServer(server.Name);

                    empresas.Add(empresa);

                    SalvaConfig(empresas);
                }
                else
                    retorno.Sucesso = true;
            }
            catch (Exception ex)
            {
                // Any exception, including ones from XML loading or saving, comes back as a failed
                // retRetorno instead of propagating to the remote caller.
                retorno.Sucesso = false;
                retorno.Mensagem = ex.Message;
            }

            return retorno;
        }

        public static retRetorno RemoveEmpresa(Empresa empresa)
        {
            retRetorno retorno = new retRetorno
            {
                Sucesso = true
            };
            try
            {
                List<Empresa> empresas = RetornaConfig();
                // A company that is not in the list is not deactivated, and the method still
                // returns success.
                Empresa empre = empresas.Find(p => p.Equals(empresa));
                if (empre != null)
                {
                    // Deactivation runs before the entry is removed; if it throws, the catch
                    // leaves the configuration file unchanged.
                    Terminal.DesativaTerminal(empresa);
                    empresas.Remove(empre);

                    SalvaConfig(empresas);
                }
            }
            catch (Exception ex)
            {
                retorno.Sucesso = false;
                retorno.Mensagem = ex.Message;
            }
            return retorno;
        }

        private static void SalvaConfig(List<Empresa> empresas)
        {
            // The second argument is false, so the file is overwritten with the full list on every
            // save.
            StreamWriter writer = new StreamWriter(@"C:\AlmeTo\melvelin.net\config\melvelin.servicowindows.config", false);
            XmlSerializer serializer = new XmlSerializer(typeof(List<Empresa>));
            serializer.Serialize(writer, empresas);
            writer.Close();
            writer.Dispose();
        }

        public static List<Empresa> RetornaConfig()
        {
            try
            {
                List<Empresa> empresas = new List<Empresa>();
                // Only a missing file or folder is turned into an empty list; a malformed file
                // throws to the caller.
                using (StreamReader reader = new StreamReader(@"C:\AlmeTo\melvelin.net\config\melvelin.servicowindows.config"))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(List<Empresa>));
                    empresas = (serializer.Deserialize(reader) as List<Empresa>);
                }
                return empresas;
            }
            catch (Exception ex) when (ex is FileNotFoundException || ex is DirectoryNotFoundException)
            {
                return new List<Empresa>();
            }
        }

        /// <summary>
        /// Returns the invalid companies, not the valid ones. Both startup and the watchdog use
        /// this list to decide which companies to skip or stop.
        /// </summary>
        public static List<Empresa> ValidaEmpresas()
        {
            List<Empresa> listaInvalida = new List<Empresa>();
            foreach (var empresa in RetornaConfig())
            {
                if (!ValidaEmpresa(empresa))
                {
                    listaInvalida.Add(empresa);
                }
            }
            return listaInvalida;
        }

        /// <summary>
        /// Synchronized locks on the Configuracao type, so checks from the startup thread and the
        /// timer thread run one at a time through the shared DatabaseFactory state.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static bool ValidaEmpresa(Empresa empresa)
        {
            mirelor.Server server = mirelor.DatabaseFactory.CustomServer(empresa.EnderecoServidor, empresa.NomeBanco, "sa", empresa.Senha);
            try
            {
                // A company counts as valid only if its server can be loaded and made the default;
                // any exception from either call yields false.
                mirelor.DatabaseFactory.LoadServer(server);
                mirelor.DatabaseFactory.set_DefaultServerName(false, server.Name);
            }
            catch (Exception)
            {
                return false;
            }

            // On success the Parametros cache is cleared and the temporary server registration is
            // removed.
            Parametros.ZeraCache();
            mirelor.DatabaseFactory.RemoveServer(server.Name);
            return true;
        }
    }

    /// <summary>
    /// Both methods open a temporary DatabaseFactory server for the company, act on the terminal
    /// record for this machine, and then unregister the server.
    /// </summary>
    internal class Terminal
    {

        public static void DesativaTerminal(Empresa empresa)
        {
            var server = mirelor.DatabaseFactory.CustomServer(empresa.EnderecoServidor, empresa.NomeBanco, "sa", empresa.Senha);
            mirelor.DatabaseFactory.LoadServer(server);
            // The terminal row is looked up by Parametros.HD and the company code; the first match
            // is used.
            var teminal = mirelor.Entitys.tblSysTerminais.FindByEntity(new mirelor.Entitys.tblSysTerminais
            {
                HD = Parametros.HD,
                ID_Empresa = empresa.CodigoCadastroEmpresa
            }, server.Name).FirstOrDefault();

            // Terminal_AtivarDesativar is called only when the row's status is AtivoRegistrado, so
            // a missing or inactive terminal is left as it is.
            if (teminal != null && teminal.Status == mirelor.Entitys.tblSysTerminais.StatusTerminal.AtivoRegistrado)
            {
                Autenticador.Terminal_AtivarDesativar(teminal, server.Name);
            }

            mirelor.DatabaseFactory.RemoveServer(server.Name);
        }

        /// <summary>
        /// With modoCadastramento set to true, a terminal that is not found gets registered; with
        /// false, it is reported as an error.
        /// </summary>
        public static retRetorno AtivaTerminal(Empresa empresa, bool modoCadastramento)
        {
            retRetorno retorno = new retRetorno
            {
                Sucesso = true
            };

            mirelor.Server server = mirelor.DatabaseFactory.CustomServer(empresa.EnderecoServidor, empresa.NomeBanco, "sa", empresa.Senha);
            try
            {
                mirelor.DatabaseFactory.LoadServer(server);

                string nomeMaquina = Dns.GetHostName();
                // The first IPv4 address of the host is used; if there is none, First throws and
                // the catch returns a failure prefixed with "AtivaTerminal - ".
                string iP = Dns.GetHostEntry(nomeMaquina).AddressList.First(p => p.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork).ToString();
                string hd = Parametros.HD;
                // Builds "machine/user", for example "PC01/svcuser", and passes it to
                // Terminal_RegistrarOuAtivar as the terminal name.
                string nome = string.Format("{0}/{1}", nomeMaquina, Environment.UserName);

                Autenticador.RetornoAutenticacao resultado = Autenticador.Terminal_Autenticar(hd, TipoSoftware.Adm_Servico, empresa.CodigoCadastroEmpresa, nomeMaquina, Environment.UserName, iP, server.Name);

                switch (resultado)
                {
                    case Autenticador.RetornoAutenticacao.Autenticado:
                        {
                            retorno.Sucesso = true;
                            break;
                        }
                    case Autenticador.RetornoAutenticacao.RegistroNaoLocalizado:
                        {
                            // IncluiEmpresa passes true here, so a first registration creates the
                            // terminal and authenticates again, and Sucesso stays true.
                            if (modoCadastramento)
                            {
                                Autenticador.Terminal_RegistrarOuAtivar(hd, TipoSoftware.Adm_Servico, empresa.CodigoCadastroEmpresa, nome, nomeMaquina, Environment.UserName, iP, server.Name);
                                Autenticador.Terminal_Autenticar(hd, TipoSoftware.Adm_Servico, empresa.CodigoCadastroEmpresa, nomeMaquina, Environment.UserName, iP, server.Name);
                            }
                            else
                            {
                                retorno.Sucesso = false;
                                retorno.Mensagem = "Este terminal foi desativado para o Servidor de serviços do melvelin. Ative-o no cadastro de terminais para efetivar a ativação.";

                            }
                            break;
                        }
                    case Autenticador.RetornoAutenticacao.Desligado:
                        {
                            // A Desligado result re-registers or reactivates the terminal and
                            // leaves Sucesso true.
                            Autenticador.Terminal_RegistrarOuAtivar(hd, TipoSoftware.Adm_Servico, empresa.CodigoCadastroEmpresa, nome, nomeMaquina, Environment.UserName, iP, server.Name);
                            break;
                        }
                    case Autenticador.RetornoAutenticacao.Registrado:
                        {
                            retorno.Sucesso = false;
                            retorno.Mensagem = "Este terminal foi desativado para o Servidor de serviços do melvelin.";
                            break;
                        }
                    case Autenticador.RetornoAutenticacao.SemQtdeAtivacao:
                        {
                            retorno.Sucesso = false;
                            retorno.Mensagem = "Não encontramos licença disponivel para o Servidor de serviços do melvelin.";
                            break;
                        }
                    case Autenticador.RetornoAutenticacao.NaoAtivado:
                        {
                            retorno.Sucesso = false;
                            retorno.Mensagem = "";
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                retorno.Sucesso = false;
                retorno.Mensagem = "AtivaTerminal - " + ex.Message;
            }
            finally
            {
                // The finally block removes the temporary server on every path, including
                // failures.
                mirelor.DatabaseFactory.RemoveServer(server.Name);
            }
            return retorno;
        }
    }

    /// <summary>
    /// Supervises one company's child process: it picks a free port, launches the process,
    /// configures it over Remoting, and relaunches it whenever it exits on its own.
    /// </summary>
    internal class AdmService
    {
        public Empresa empresa { get; set; }
        public int Porta { get; set; }
        public Process Processo { get; set; } = null;

        /// <summary>
        /// Retorna true se o processo esta sendo iniciado ou já iniciado
        /// </summary>
        public bool Rodando
        {
            get
            {
                // Processo stays set after FinalizaServico, so Rodando reports whether a process
                // was ever launched, not whether one is alive now.
                return Processo != null;
            }
        }



        private string _mensagem;

        /// <summary>
        /// Retorna uma mensagem, associada ao processo executado pelo serviço.
        /// </summary>
        public string Mensagem
        {
            get
            {
                return _mensagem;
            }
            set
            {
                // Every assignment is also appended to the shared log file, so setting Mensagem is
                // this class's way of logging.
                File.AppendAllText(@"C:\almeto\melvelin.net\config\logcesadmservice.txt", value + Environment.NewLine);
                _mensagem = value;
            }
        }



        /// <summary>
        /// Set by FinalizaServico just before Kill, so the Exited handler that the kill triggers
        /// returns once and clears the flag instead of relaunching.
        /// </summary>
        private bool Finalizando = false;

        public AdmService(Empresa _empresa)
        {
            empresa = _empresa;
        }

        public void IniciaServico()
        {
            // Startup runs on its own thread, so IniciaServicoEmpresa does not wait through port
            // probing and the configuration retries.
            Thread thrInicio = new Thread(() =>
            {
                IniciaServicosPVT();
            });
            thrInicio.Start();
        }

        private void IniciaServicosPVT()
        {
            try
            {
                // This is the path the Exited handler takes after a deliberate kill: it consumes
                // the flag and stops here.
                if (Finalizando)
                {
                    Finalizando = false;
                    return;
                }

                string caminhoArquivo = AppDomain.CurrentDomain.BaseDirectory + "\\melvelin.service.exe";

                if (!File.Exists(caminhoArquivo))
                {
                    Mensagem = $@"Arquivo: {caminhoArquivo} não foi encontrado!";
                    return;
                }
                // The search base is 8030, and each attempt first adds 3. For example, the first
                // attempt tries 8033 and moves to 8037 if 8033 already has a listener; the next
                // attempt starts from that port plus 3.
                int porta = 8030;

                int tentativas = 0;
                do
                {
                    // Tentativas is checked before it is incremented, so five launches are tried
                    // and the sixth pass throws, which is logged through Mensagem.
                    if (tentativas > 4)
                        throw new Exception("Não foi possivel inicializar os serviços do melvelin. O número de tentativas foi esgotado.");
                    // Kills any process from the previous attempt before launching the next one on
                    // a new port.
                    FinalizaServico();
                    tentativas++;
                    porta += 3;
                    while (!Ferramentas.PortaEstaDiponivel(porta))
                        porta += 4;

                    // The chosen port is the only command-line argument, and ConfiguraServicosAdm
                    // connects to that same port.
                    Processo = Process.Start(caminhoArquivo, porta.ToString());
                    Processo.EnableRaisingEvents = true;
                    // An exit the supervisor did not cause reruns the whole startup with a fresh
                    // port search.
                    Processo.Exited += (x, z) =>
                    {
                        IniciaServicosPVT();
                    };
                }
                while (!ConfiguraServicosAdm(porta, tentativas));


            }
            catch (Exception ex)
            {
                Mensagem = ex.Message + ex.StackTrace;
            }
        }

        private bool ConfiguraServicosAdm(int porta, int wait)
        {
            try
            {
                // The wait equals the attempt number in seconds (1, 2 … 5), which gives the new
                // process more time to open its port on each retry.
                Thread.Sleep(wait * 1000);
                // GetObject only builds a proxy; a refused connection shows up as an exception
                // from InicializaServicos, which makes this method return false and the loop
                // retry.
                melvelin.remoting.Servico service = (melvelin.remoting.Servico)Activator.GetObject(typeof(melvelin.remoting.Servico), $"tcp://localhost:{porta}/servicos_adm");
                if (service != null)
                {
                    // Sends this service's own PID along with the company code, ID_UsuarioSA and
                    // the connection data.
                    Inicializacao inicializacao = new Inicializacao
                    {
                        PID = Process.GetCurrentProcess().Id,
                        ID_Empresa = empresa.CodigoCadastroEmpresa,
                        ID_Usuario = empresa.ID_UsuarioSA,
                        con_Database = empresa.NomeBanco,
                        con_Host = empresa.EnderecoServidor,
                        con_Senha = empresa.Senha,
                        con_Usuario = "sa",
                        con_Provider = "MSSQL"
                    };
                    service.InicializaServicos(inicializacao);
                    Mensagem = $"Serviço iniciado: {empresa.NomeBanco} - Emp: {empresa.CodigoCadastroEmpresa}";
                }
                return true;
            }
            catch (Exception ex)
            {
                Mensagem = ex.Message + ex.StackTrace;
                return false;
            }
        }

        public void FinalizaServico()
        {
            try
            {
                if (Processo != null)
                {
                    // Refresh is needed so that HasExited reflects the current process state;
                    // errors, for example from a process that is already gone, are ignored.
                    Processo.Refresh();
                    if (!Processo.HasExited)
                    {
                        Finalizando = true;
                        Processo.Kill();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// The service host, and also the target of the remote calls; AdmServices is keyed by
    /// empresa.ToString() and every access to it locks the dictionary.
    /// </summary>
    internal class Servico : ServiceBase, IMetodosRemotos
    {

        public Dictionary<string, AdmService> AdmServices { get; set; } = new Dictionary<string, AdmService>();
        /// <summary>
        /// Ticks every two minutes, but Guardiao_DoWork acts only once 240 minutes have passed
        /// since UltimaVerificacao.
        /// </summary>
        private System.Timers.Timer guardiao = new System.Timers.Timer();
        DateTime UltimaVerificacao;

        public Servico()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                File.AppendAllText(@"C:\almeto\melvelin.net\config\logcesadmservice.txt", "Start " + DateTime.Now.ToString() + Environment.NewLine);
                // Opens the remote control channel first; if its fixed port already has a
                // listener, the exception propagates and the service fails to start.
                ServidorRPC.Inicia(this);

                // Company startup runs on a separate thread because the retry loop can sleep for
                // over an hour, and OnStart must return.
                IniciaServicosADMAsync();
                UltimaVerificacao = DateTime.Now;
                // 30000 × 4 = 120000 ms, which is two minutes.
                guardiao.Interval = 30000 * 4;
                guardiao.Elapsed += new System.Timers.ElapsedEventHandler(Guardiao_DoWork);

                guardiao.Start();
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void IniciaServicosADM()
        {
            try
            {
                // Invalid companies are set aside first; every other configured company is started
                // immediately.
                List<Empresa> NaoCarregar = Configuracao.ValidaEmpresas();

                foreach (Empresa empresa in Configuracao.RetornaConfig().FindAll((e) => NaoCarregar.Find(p => p.Equals(e)) == null))
                {
                    IniciaServicoEmpresa(empresa);
                }
                int tentativas = 0;
                // At most six rounds. The sleeps are 30 s, then 300, 600, 900, 1200 and 1500 s,
                // because multiplica is 1 for round 0 and tentativas × 10 after that, about 75
                // minutes in total.
                while (NaoCarregar.Count > 0 && tentativas < 6)
                {
                    File.AppendAllText(@"C:\almeto\melvelin.net\config\logcesadmservice.txt", "Tentativas " + NaoCarregar.Count.ToString() + DateTime.Now.ToString() + Environment.NewLine);

                    // Iterates over a copy because NaoCarregar is modified inside the loop.
                    List<Empresa> NaoCarregarTentativa = new List<Empresa>();
                    NaoCarregarTentativa.AddRange(NaoCarregar);
                    int multiplica = tentativas == 0 ? 1 : tentativas * 10;
                    Thread.Sleep(30000 * multiplica);

                    foreach (Empresa empresa in NaoCarregarTentativa)
                    {
                        // The ContainsKey check keeps a company from being started twice if it was
                        // already started, for example through RegistraEmpresa.
                        if (Configuracao.ValidaEmpresa(empresa) && !AdmServices.ContainsKey(empresa.ToString()))
                        {
                            IniciaServicoEmpresa(empresa);
                            NaoCarregar.Remove(empresa);
                        }
                    }
                    tentativas++;
                }

                // Companies that are still invalid after the rounds are removed from the
                // configuration; RemoveEmpresa also deactivates their terminal, and the outcome is
                // logged.
                foreach (Empresa empresa in NaoCarregar)
                {
                    retRetorno retorno = Configuracao.RemoveEmpresa(empresa);
                    File.AppendAllText(@"C:\almeto\melvelin.net\config\logcesadmservice.txt", (retorno.Sucesso ? "Empresa removida da configuração durante inicialização " : "Empresa não removida da configuração durante inicialização (" + retorno.Mensagem + ") ") + empresa.ToString() + DateTime.Now.ToString() + Environment.NewLine);
                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(@"C:\almeto\melvelin.net\config\logcesadmservice.txt", "IniciaServicosADM" + DateTime.Now.ToString() + ex.Message + Environment.NewLine);
            }
        }

        private void IniciaServicoEmpresa(Empresa empresa)
        {
            try
            {
                // The check and the add happen under one lock, so concurrent startup, timer and
                // remote calls cannot create two AdmService instances for the same key.
                lock (AdmServices)
                if (!AdmServices.ContainsKey(empresa.ToString()))
                {
                    AdmService admService = new AdmService(empresa);
                    admService.IniciaServico();
                    AdmServices.Add(empresa.ToString(), admService);
                    // The 3 s pause runs while the lock is held, which spaces out launches and
                    // also delays other callers of AdmServices.
                    Thread.Sleep(3000);
                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(@"C:\almeto\melvelin.net\config\logcesadmservice.txt", "IniciaServicoEmpresa" + DateTime.Now.ToString() + ex.Message + Environment.NewLine);
            }
        }

        private void Guardiao_DoWork(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Each timer tick returns early until 240 minutes have passed since the last
                // completed validation.
                if ((DateTime.Now - UltimaVerificacao).TotalMinutes < 240)
                    return;

                bool reiniciar = false;
                // Only companies that now fail validation and have a running AdmService are
                // stopped and removed from the dictionary.
                foreach (Empresa empresa in Configuracao.ValidaEmpresas())
                {
                    lock (AdmServices)
                    if (AdmServices.ContainsKey(empresa.ToString()))
                    {
                        AdmServices[empresa.ToString()].FinalizaServico();
                        AdmServices.Remove(empresa.ToString());
                        reiniciar = true;
                    }
                }

                File.AppendAllText(@"C:\almeto\melvelin.net\config\logcesadmservice.txt", "Valida " + DateTime.Now.ToString() + Environment.NewLine);
                UltimaVerificacao = DateTime.Now;

                // When any company was stopped, the startup routine runs again, so those companies
                // get retried and are dropped from the configuration if they stay invalid.
                if (reiniciar)
                    IniciaServicosADMAsync();
            }
            catch (Exception ex)
            {
                File.AppendAllText(@"C:\almeto\melvelin.net\config\logcesadmservice.txt", "Guardiao_DoWork" + DateTime.Now.ToString() + ex.Message + Environment.NewLine);
            }
        }

        protected void IniciaServicosADMAsync()
        {
            Thread thrInicio = new Thread(new ThreadStart(IniciaServicosADM));
            thrInicio.Start();
        }

        protected override void OnStop()
        {
            File.AppendAllText(@"C:\almeto\melvelin.net\config\logcesadmservice.txt", "Stop" + Environment.NewLine);
            // Killing each child sets its Finalizando flag, so the Exited handlers do not relaunch
            // the processes while the service stops.
            lock (AdmServices)
            foreach (var AdmService in AdmServices.Values)
            {
                AdmService.FinalizaServico();
            }
        }

        retRetorno IMetodosRemotos.RegistraEmpresa(Empresa empresa)
        {
            // The company is started only after it has been saved, and IniciaServicoEmpresa skips
            // it if it is already running.
            retRetorno retorno = Configuracao.IncluiEmpresa(empresa);
            if (retorno.Sucesso)
            {
                IniciaServicoEmpresa(empresa);
            }
            return retorno;
        }

        retRetorno IMetodosRemotos.RemoveEmpresa(Empresa empresa)
        {
            // The child process is stopped and forgotten before the configuration entry is
            // removed, so the remote caller gets the result of the removal.
            lock (AdmServices)
            if (AdmServices.ContainsKey(empresa.ToString()))
            {
                AdmServices[empresa.ToString()].FinalizaServico();
                AdmServices.Remove(empresa.ToString());
            }
            return Configuracao.RemoveEmpresa(empresa);
        }
        /// <summary>
        /// ServiceName has to equal the ServiceName set in ProjectInstaller for the installed
        /// service to run this class.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // Servico
            // 
            ServiceName = "melvelin_servidor";
        }
    }

    /// <summary>
    /// RunInstaller(true) lets installation tools find this installer. It registers the service
    /// under LocalSystem with delayed automatic start.
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {

        private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller1;

        private System.ServiceProcess.ServiceInstaller serviceInstaller1;
        private System.ComponentModel.IContainer components = null;

        public ProjectInstaller()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
            this.serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();
            // 
            // serviceProcessInstaller1
            // 
            this.serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;
            // 
            // serviceInstaller1
            // 
            this.serviceInstaller1.DelayedAutoStart = true;
            this.serviceInstaller1.Description = "Servidor de serviços do melvelin";
            this.serviceInstaller1.DisplayName = "melvelin_servidor";
            this.serviceInstaller1.ServiceName = "melvelin_servidor";
            this.serviceInstaller1.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller1,
            this.serviceInstaller1});

        }
        #endregion
    }

    internal class Ferramentas
    {
        /// <summary>
        /// Verifica se uma determinada porta está disponível no computador
        /// </summary>
        /// <param name="porta">int</param>
        /// <returns>bool</returns>
        public static bool PortaEstaDiponivel(int porta)
        {
            // Compares only port numbers against the active TCP listeners, on any local address; a
            // port used only by outgoing connections counts as free.
            bool ret = true;
            IPGlobalProperties prop = IPGlobalProperties.GetIPGlobalProperties();
            IPEndPoint[] listeners = prop.GetActiveTcpListeners();

            foreach (IPEndPoint i in listeners)
            {
                if (i.Port == porta)
                {
                    ret = false;
                    break;
                }
            }
            return ret;
        }
    }

    internal class ServidorRPC
    {
        Conexao conexao;
        public class Conexao
        {
            /// <summary>
            /// The channel is held in a static field, and Inicia is called once from OnStart.
            /// </summary>
            static TcpChannel chSvc;

            public static int Inicia(IMetodosRemotos obj)
            {
                //Inicializa um Channel 
                int porta = 8022;
                // The control port is fixed at 8022; a listener already on it aborts startup.
                if (!Ferramentas.PortaEstaDiponivel(porta))
                    throw new Exception("Servidor não iniciado. Porta " + porta + " não está disponivel.");
                chSvc = CriaCanal(porta);
                ChannelServices.RegisterChannel(chSvc, false);

                Transmissor.RegistraObjetoMetodos(obj);
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(Transmissor), "ServicoADMWindows", WellKnownObjectMode.Singleton);
                return porta;
            }

            private static TcpChannel CriaCanal(int PortaTCP)
            {

                BinaryServerFormatterSinkProvider binSrvSinks = new BinaryServerFormatterSinkProvider();
                // Both the sink provider and the channel attributes use TypeFilterLevel.Low for
                // binary deserialization.
                binSrvSinks.TypeFilterLevel = TypeFilterLevel.Low;

                IDictionary CustomChannelAttributes = new Hashtable();
                CustomChannelAttributes["port"] = PortaTCP;
                CustomChannelAttributes["typeFilterLevel"] = TypeFilterLevel.Low;
                // A new GUID is used as the channel name because ChannelServices rejects a channel
                // whose name is already registered.
                CustomChannelAttributes["name"] = System.Guid.NewGuid().ToString();
                // With rejectRemoteRequests set, the channel accepts connections only from the
                // local machine.
                CustomChannelAttributes["rejectRemoteRequests"] = true;

                return new TcpChannel(CustomChannelAttributes, null, binSrvSinks);
            }
        }

        /// <summary>
        /// A thin wrapper that returns the fixed port opened by Conexao.Inicia.
        /// </summary>
        public static int Inicia(IMetodosRemotos obj)
        {
            return Conexao.Inicia(obj);
        }
    }
}
