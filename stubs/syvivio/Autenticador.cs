// Substituto da licença de terminais (stand-in): não é a licença real. Sempre recusa: não há chave,
// configuração nem modo que a faça aceitar um terminal.
using mirelor.Entitys;
using syvivio.Software;
using System;

namespace syvivio.Software
{
    public enum TipoSoftware
    {
        Adm_Servico
    }
}

namespace syvivio.Autenticacao
{
    public static class Autenticador
    {
        public enum RetornoAutenticacao
        {
            Autenticado,
            RegistroNaoLocalizado,
            Desligado,
            Registrado,
            SemQtdeAtivacao,
            NaoAtivado
        }

        /// <summary>Nenhuma licença disponível, sempre.</summary>
        public static RetornoAutenticacao Terminal_Autenticar(String hd, TipoSoftware software, int idEmpresa, String nomeMaquina, String usuario, String ip, String serverName)
        {
            return RetornoAutenticacao.SemQtdeAtivacao;
        }

        /// <summary>Não registra nem ativa nada.</summary>
        public static void Terminal_RegistrarOuAtivar(String hd, TipoSoftware software, int idEmpresa, String nome, String nomeMaquina, String usuario, String ip, String serverName)
        {
        }

        /// <summary>Não muda a situação do terminal.</summary>
        public static void Terminal_AtivarDesativar(tblSysTerminais terminal, String serverName)
        {
        }
    }
}
