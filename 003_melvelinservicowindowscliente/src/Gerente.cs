using melvelin.servicowindows.comum;
using lorvodor.utils;
using lorvodor.utils.ExceptionUtil;
using System;
using System.Net.Sockets;
using System.Windows.Forms;

namespace melvelin.servicowindows.cliente
{
    /// <summary>
    /// Classe responsavel por registrar empresas de RPC.
    /// </summary>
    class Gerente
    {
        /// <summary>
        /// Adiciona uma empresa ao RPC.
        /// </summary>
        /// <param name="enderecoServidor">Endereco do servidor remoto.</param>
        /// <param name="NomeBanco">Banco de dados remoto.</param>
        /// <param name="senha">Senha do banco de dados.</param>
        /// <param name="codigoCadastroEmpresa">Codigo da empresa</param>
        /// <param name="no_cnpj">CNPJ da empresa</param>
        /// <returns>True caso a operação tenha sucesso.  Caso contrario False.</returns>
        public bool RegistraEmpresa(String enderecoServidor, String NomeBanco, String senha, int codigoCadastroEmpresa, string no_cnpj)
        {
            retRetorno ret = new retRetorno();
            try
            {
                Transmissor transmissor = ClienteRPC.RecuperaRPCServidor();
                // This is the first use of the proxy, so a service that is stopped or blocked by a
                // firewall raises the SocketException here rather than in RecuperaRPCServidor.
                ret = transmissor.Instancia.RegistraEmpresa(new Empresa()
                {
                    EnderecoServidor = enderecoServidor,
                    NomeBanco = NomeBanco,
                    Senha = senha,
                    CodigoCadastroEmpresa = codigoCadastroEmpresa,
                    NO_CNPJ = no_cnpj
                });

                // The service reports a refusal through Sucesso and Mensagem instead of throwing,
                // so its message is shown as a warning and the call still returns normally.
                if (!ret.Sucesso)
                {
                    lorvodor.utils.Alerts.ShowMsg(ret.Mensagem, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                return ret.Sucesso;
            }
            catch (SocketException ex)
            {
                // The socket error is wrapped so the user reads how to check the service and the
                // firewall, while the original exception stays attached as the inner exception.
                ExceptionUtil.Show(new Exception(("O servidor de serviços do melvelin não foi encontrado." + Environment.NewLine + "Verifique se o mesmo esta instalado nesta maquina e em execução." + Environment.NewLine + "Adicione o executavel melvelin.servicowindows.exe nas excessões do(s) firewall(s) instalado(s)."), ex));
            }
            catch (Exception ex)
            {
                ExceptionUtil.Show(ex);
            }

            // This is reached only after an exception has already been shown, so the caller gets
            // false without a second message.
            return false;
        }

        /// <summary>
        /// Remove a empresa do RPC.
        /// </summary>
        /// <param name="enderecoServidor">Endereco do servidor remoto.</param>
        /// <param name="NomeBanco">Banco de dados remoto.</param>
        /// <param name="senha">Senha do banco de dados.</param>
        /// <param name="codigoCadastroEmpresa">Codigo da empresa</param>
        /// <param name="no_cnpj">CNPJ da empresa</param>
        /// <returns>True caso a operação tenha sucesso.  Caso contrario False.</returns>
        public bool RemoveEmpresa(String enderecoServidor, String NomeBanco, String senha, int codigoCadastroEmpresa, string no_cnpj)
        {
            retRetorno ret = new retRetorno();
            try
            {
                Transmissor transmissor = ClienteRPC.RecuperaRPCServidor();
                // A connection failure from this call is caught below and handled differently from
                // registration.
                ret = transmissor.Instancia.RemoveEmpresa(new Empresa()
                {
                    EnderecoServidor = enderecoServidor,
                    NomeBanco = NomeBanco,
                    Senha = senha,
                    CodigoCadastroEmpresa = codigoCadastroEmpresa,
                    NO_CNPJ = no_cnpj
                });

                // A refusal is shown as a warning, the same way as in RegistraEmpresa.
                if (!ret.Sucesso)
                {
                    lorvodor.utils.Alerts.ShowMsg(ret.Mensagem, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                return ret.Sucesso;
            }
            catch (SocketException)
            {
                return true; //Não mostra o erro
            }
            catch (Exception ex)
            {
                ExceptionUtil.Show(ex);
            }

            return false;
        }
    }
}
