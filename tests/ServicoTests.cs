using melvelin.servicowindows.cliente;
using melvelin.servicowindows.comum;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Serialization;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace melvelin.Tests
{
    /// <summary>
    /// O serviço melvelin_servidor (002) sob o mono-service, numa pasta de trabalho temporária com a
    /// configuração em C:/AlmeTo/melvelin.net/config, e o cliente (003) pela RPC na porta 8022. Um só
    /// serviço percorre os trabalhos em ordem (início, registro, remoção, parada): no Mono, a porta
    /// 8022 de um serviço encerrado só volta a ser aceita quando as conexões dela saem do TIME_WAIT.
    /// </summary>
    [Collection("Banco")]
    [TestCaseOrderer("melvelin.Tests.OrdemDosNomes", "melvelin.Tests")]
    public class ServicoTests
    {
        private static ServicoEmExecucao servico;
        private readonly Banco banco;

        public ServicoTests(Banco banco)
        {
            this.banco = banco;
            if (servico == null)
                servico = new ServicoEmExecucao(Empresa(1, idUsuarioSA: 7), Empresa(4), Empresa(2, "Inexistente"));
        }

        private Empresa Empresa(int codigo, String nomeBanco = Banco.Nome, int idUsuarioSA = 0)
        {
            return new Empresa { EnderecoServidor = banco.Servidor, NomeBanco = nomeBanco, Senha = Banco.Senha, CodigoCadastroEmpresa = codigo, NO_CNPJ = "1122233300018" + codigo, ID_UsuarioSA = idUsuarioSA };
        }

        /// <summary>Espera até um minuto (um banco que não abre só falha depois de uma nova tentativa do SqlClient, 10 s depois).</summary>
        private static void Espera(Func<bool> condicao)
        {
            for (int i = 0; i < 300 && !condicao(); i++)
                Thread.Sleep(200);
            Assert.True(condicao(), servico.Log + servico.LogAdm);
        }

        [Fact]
        public void Servico1_Inicio_IniciaOADMDasEmpresasValidasETentaDeNovoAInvalida()
        {
            Espera(() => servico.Log.Contains("Tentativas 1"));
            Espera(() => servico.ProcessosAdm().Length == 2);
            Assert.StartsWith("Start ", servico.Log);
            Assert.Contains("Serviço iniciado: Loja - Emp: 1", servico.Log);
            Assert.Contains("Empresa 1 Usuario 7 Banco Loja Host " + banco.Servidor + " Login sa Provedor MSSQL", servico.LogAdm);
            Assert.Contains("Empresa 4 Usuario 0 Banco Loja", servico.LogAdm);
            // A RPC só aceita a própria máquina: pelos endereços de rede, a porta 8022 recusa a conexão.
            foreach (IPAddress endereco in NetworkInterface.GetAllNetworkInterfaces().SelectMany(i => i.GetIPProperties().UnicastAddresses).Select(u => u.Address)
                .Where(e => e.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(e)))
                Assert.Throws<SocketException>(() => new TcpClient(endereco.ToString(), 8022).Close());
        }

        [Fact]
        public void Servico2_RegistraEmpresa_LicencaRecusada_AvisaENaoMudaAConfiguracao()
        {
            using (Mensagens mensagens = new Mensagens())
            {
                Assert.False(new Gerente().RegistraEmpresa(banco.Servidor, Banco.Nome, Banco.Senha, 3, "11222333000183"));
                Assert.Equal(new[] { "Não encontramos licença disponivel para o Servidor de serviços do melvelin." }, mensagens.Textos);
            }
            Assert.Equal(new[] { 1, 4, 2 }, servico.Config.Select(e => e.CodigoCadastroEmpresa));
        }

        [Fact]
        public void Servico3_RemoveEmpresa_AchadaSemOID_UsuarioSA_EncerraOADMETiraDaConfiguracao()
        {
            Espera(() => servico.ProcessosAdm().Length == 2);
            Assert.True(new Gerente().RemoveEmpresa(banco.Servidor, Banco.Nome, Banco.Senha, 1, "11222333000181"));
            Espera(() => servico.ProcessosAdm().Length == 1);
            Assert.Equal(new[] { 4, 2 }, servico.Config.Select(e => e.CodigoCadastroEmpresa));
        }

        [Fact]
        public void Servico4_Parada_EncerraOsProcessosADM()
        {
            Espera(() => servico.ProcessosAdm().Length > 0);
            Process.Start("kill", "-TERM " + servico.Processo.Id).WaitForExit();
            Espera(() => servico.Log.Contains("Stop"));
            Espera(() => servico.ProcessosAdm().Length == 0);
            servico.Dispose();
        }
    }

    /// <summary>Os testes de uma classe na ordem dos nomes.</summary>
    public class OrdemDosNomes : ITestCaseOrderer
    {
        public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testes) where T : ITestCase
        {
            return testes.OrderBy(t => t.TestMethod.Method.Name, StringComparer.Ordinal);
        }
    }

    /// <summary>
    /// O serviço em execução sob o mono-service (com MONO_IOMAP=all), numa cópia temporária da pasta do
    /// programa que também é a pasta de trabalho. C:/almeto aponta para C:/AlmeTo, como no Windows, em
    /// que os caminhos do código não diferenciam maiúsculas.
    /// </summary>
    internal sealed class ServicoEmExecucao : IDisposable
    {
        private readonly String pasta = Path.Combine(Path.GetTempPath(), "melvelin-servico-" + Guid.NewGuid().ToString("N"));
        private readonly String config;
        public readonly Process Processo;

        public ServicoEmExecucao(params Empresa[] empresas)
        {
            // O Mono conta como ouvinte toda conexão com a porta local 8022, até as em TIME_WAIT (1 min).
            for (int i = 0; i < 350 && File.ReadAllText("/proc/net/tcp").Contains(":1F56 "); i++)
                Thread.Sleep(200);
            config = Path.Combine(pasta, "C:", "AlmeTo", "melvelin.net", "config");
            Directory.CreateDirectory(config);
            Process.Start("ln", "-s AlmeTo " + Path.Combine(pasta, "C:", "almeto")).WaitForExit();
            foreach (String arquivo in new[] { "melvelin.servicowindows.exe", "melvelin.service.exe", "melvelin.servicowindows.comum.dll", "mirelor.dll", "syvivio.dll" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, arquivo), Path.Combine(pasta, arquivo));
            using (StreamWriter escritor = new StreamWriter(Path.Combine(config, "melvelin.servicowindows.config")))
                new XmlSerializer(typeof(List<Empresa>)).Serialize(escritor, empresas.ToList());

            ProcessStartInfo inicio = new ProcessStartInfo("mono-service", String.Format("--debug -d:{0} -l:{0}/servico.lock {0}/melvelin.servicowindows.exe", pasta)) { UseShellExecute = false };
            inicio.EnvironmentVariables["MONO_IOMAP"] = "all";
            Processo = Process.Start(inicio);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Dispose();
            for (int i = 0; i < 100 && !Escutando(); i++)
                Thread.Sleep(200);
        }

        private static bool Escutando()
        {
            try
            {
                using (new TcpClient("127.0.0.1", 8022))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public String Log
        {
            get { return Le(Path.Combine(config, "logcesadmservice.txt")); }
        }

        /// <summary>O que o substituto do programa de serviços ADM registrou.</summary>
        public String LogAdm
        {
            get { return Le(Path.Combine(pasta, "melvelin.service.log")); }
        }

        public List<Empresa> Config
        {
            get
            {
                using (StreamReader leitor = new StreamReader(Path.Combine(config, "melvelin.servicowindows.config")))
                    return (List<Empresa>)new XmlSerializer(typeof(List<Empresa>)).Deserialize(leitor);
            }
        }

        private static String Le(String arquivo)
        {
            return File.Exists(arquivo) ? File.ReadAllText(arquivo) : "";
        }

        /// <summary>Os processos melvelin.service.exe iniciados desta pasta.</summary>
        public int[] ProcessosAdm()
        {
            return Directory.GetDirectories("/proc").Select(Path.GetFileName).Where(p => p.All(char.IsDigit))
                .Where(p => LinhaDeComando(p).Contains(pasta + "\\melvelin.service.exe"))
                .Select(int.Parse).ToArray();
        }

        private static String LinhaDeComando(String pid)
        {
            try
            {
                return File.ReadAllText(Path.Combine("/proc", pid, "cmdline"));
            }
            catch (IOException)
            {
                return ""; // o processo terminou
            }
        }

        public void Dispose()
        {
            if (!Directory.Exists(pasta))
                return;
            if (!Processo.HasExited)
                Processo.Kill();
            Processo.WaitForExit();
            foreach (int adm in ProcessosAdm())
                Process.Start("kill", "-9 " + adm).WaitForExit();
            Directory.Delete(pasta, true);
        }
    }
}
