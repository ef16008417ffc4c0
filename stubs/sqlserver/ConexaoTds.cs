// Substituto do SQL Server (stand-in): uma conexão TDS (MS-TDS 2.2) atendida sobre uma conexão SQLite.
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace sqlserver
{
    internal class ConexaoTds
    {
        private const int TamanhoPacote = 4096;
        private const byte PreLogin = 18, Login7 = 16, LoteSql = 1, Rpc = 3, GerenteTransacao = 14, Atencao = 6;

        private readonly ServidorTds servidor;
        private readonly TcpClient cliente;
        private NetworkStream rede;
        private SqliteConnection banco;
        private long transacao;
        private byte idPacote;

        public ConexaoTds(ServidorTds servidor, TcpClient cliente)
        {
            this.servidor = servidor;
            this.cliente = cliente;
        }

        public void Atende()
        {
            try
            {
                rede = cliente.GetStream();
                while (true)
                {
                    byte tipo, status;
                    byte[] dados = LeMensagem(out tipo, out status);
                    if (dados == null)
                        return;

                    Resposta resposta = new Resposta();
                    // RESETCONNECTION (0x08) desfaz a transação deixada aberta pela conexão devolvida ao pool;
                    // RESETCONNECTIONSKIPTRAN (0x10) a mantém.
                    if ((status & 0x18) != 0)
                    {
                        // Rolling back is all that a reset request does here, while SQL Server
                        // also restores the rest of the session's state on a reset.
                        if ((status & 0x08) != 0 && transacao != 0)
                        {
                            ExecutaNoBanco("ROLLBACK");
                            transacao = 0;
                        }
                        resposta.EnvChange(18, new byte[0], new byte[0]);
                    }

                    bool continua = true;
                    switch (tipo)
                    {
                        case PreLogin: RespondePreLogin(resposta); break;
                        case Login7: continua = Entra(dados, resposta); break;
                        case LoteSql: Executa(Encoding.Unicode.GetString(dados).Substring(PulaCabecalhos(dados) / 2), null, resposta); break;
                        case Rpc: ExecutaRpc(dados, resposta); break;
                        case GerenteTransacao: Transacao(dados, resposta); break;
                        case Atencao: resposta.Fim(Resposta.Done, Resposta.DoneAtencao, 0, 0); break;
                        default:
                            resposta.Erro(50000, 16, "Tipo de mensagem TDS não suportado: " + tipo);
                            resposta.Fim(Resposta.Done, Resposta.DoneErro, 0, 0);
                            break;
                    }
                    Envia(resposta.Bytes);
                    if (!continua)
                        return;
                }
            }
            catch (Exception ex)
            {
                if (!(ex is IOException || ex is SocketException || ex is ObjectDisposedException))
                    Console.Error.WriteLine("Conexão encerrada: " + ex);
            }
            finally
            {
                if (banco != null)
                    banco.Dispose();
                cliente.Close();
            }
        }

        #region Pacotes

        /// <summary>Junta os pacotes de uma mensagem até o de status EOM; null no fim da conexão.</summary>
        private byte[] LeMensagem(out byte tipo, out byte status)
        {
            tipo = status = 0;
            MemoryStream mensagem = new MemoryStream();
            bool primeiro = true;
            while (true)
            {
                byte[] cabecalho = Le(8);
                if (cabecalho == null)
                    return null;
                if (primeiro)
                {
                    tipo = cabecalho[0];
                    status = cabecalho[1];
                    primeiro = false;
                }
                byte[] dados = Le(((cabecalho[2] << 8) | cabecalho[3]) - 8);
                if (dados == null)
                    return null;
                mensagem.Write(dados, 0, dados.Length);
                if ((cabecalho[1] & 0x01) != 0)
                    return mensagem.ToArray();
            }
        }

        private byte[] Le(int tamanho)
        {
            byte[] dados = new byte[tamanho];
            for (int lidos = 0; lidos < tamanho;)
            {
                int n = rede.Read(dados, lidos, tamanho - lidos);
                if (n <= 0)
                    return null;
                lidos += n;
            }
            return dados;
        }

        /// <summary>Divide a resposta em pacotes do tipo 4 (resultado tabular) de até TamanhoPacote bytes.</summary>
        private void Envia(byte[] dados)
        {
            int posicao = 0;
            do
            {
                int parte = Math.Min(TamanhoPacote - 8, dados.Length - posicao);
                bool ultimo = posicao + parte >= dados.Length;
                int tamanho = parte + 8;
                byte[] pacote = new byte[tamanho];
                pacote[0] = 4;
                pacote[1] = (byte)(ultimo ? 1 : 0);
                pacote[2] = (byte)(tamanho >> 8);
                pacote[3] = (byte)tamanho;
                pacote[6] = ++idPacote;
                Buffer.BlockCopy(dados, posicao, pacote, 8, parte);
                rede.Write(pacote, 0, tamanho);
                posicao += parte;
            }
            while (posicao < dados.Length);
        }

        /// <summary>ALL_HEADERS: o primeiro DWORD é o tamanho total dos cabeçalhos.</summary>
        private static int PulaCabecalhos(byte[] dados)
        {
            return dados.Length >= 4 ? BitConverter.ToInt32(dados, 0) : 0;
        }

        #endregion

        #region Login

        /// <summary>VERSION, ENCRYPTION (não suportada: nada é cifrado), INSTOPT, THREADID, MARS.</summary>
        private static void RespondePreLogin(Resposta resposta)
        {
            byte[][] opcoes =
            {
                new byte[] { 15, 0, 0x07, 0xD0, 0, 0 },
                new byte[] { 2 },
                new byte[] { 0 },
                new byte[] { 0, 0, 0, 0 },
                new byte[] { 0 }
            };
            int posicao = opcoes.Length * 5 + 1;
            for (int i = 0; i < opcoes.Length; i++)
            {
                resposta.Byte(i);
                resposta.Byte(posicao >> 8); resposta.Byte(posicao);
                resposta.Byte(opcoes[i].Length >> 8); resposta.Byte(opcoes[i].Length);
                posicao += opcoes[i].Length;
            }
            resposta.Byte(0xFF);
            foreach (byte[] opcao in opcoes)
                resposta.Escreve(opcao);
        }

        /// <summary>
        /// LOGIN7: confere usuário e senha e abre o banco pedido. Responde como o SQL Server aos erros
        /// de login (18456) e de banco inexistente (4060).
        /// </summary>
        private bool Entra(byte[] dados, Resposta resposta)
        {
            Func<int, String> campo = posicao => Encoding.Unicode.GetString(dados, BitConverter.ToUInt16(dados, posicao), BitConverter.ToUInt16(dados, posicao + 2) * 2);
            String usuario = campo(40);
            byte[] senha = new byte[BitConverter.ToUInt16(dados, 46) * 2];
            Buffer.BlockCopy(dados, BitConverter.ToUInt16(dados, 44), senha, 0, senha.Length);
            for (int i = 0; i < senha.Length; i++)
            {
                int b = senha[i] ^ 0xA5;
                senha[i] = (byte)(((b & 0x0F) << 4) | (b >> 4));
            }
            String nomeBanco = campo(68);
            // An empty name opens master here, while SQL Server opens the login's default
            // database.
            if (nomeBanco == "")
                nomeBanco = "master";

            String falha = "Login failed for user '" + usuario + "'.";
            if (usuario != servidor.Usuario || Encoding.Unicode.GetString(senha) != servidor.Senha)
            {
                resposta.Erro(18456, 14, falha);
                resposta.Fim(Resposta.Done, Resposta.DoneErro, 0, 0);
                return false;
            }
            banco = servidor.AbreBanco(nomeBanco, false);
            if (banco == null)
            {
                resposta.Erro(4060, 11, "Cannot open database \"" + nomeBanco + "\" requested by the login. The login failed.");
                resposta.Erro(18456, 14, falha);
                resposta.Fim(Resposta.Done, Resposta.DoneErro, 0, 0);
                return false;
            }

            resposta.EnvChange(1, nomeBanco, "master");
            resposta.EnvChange(7, Resposta.Colacao, new byte[0]);
            resposta.LoginAck();
            // The packet size the client asks for in LOGIN7 is never read: 4096 is reported as
            // both the new and the old value and always used, where SQL Server agrees to the size
            // requested.
            resposta.EnvChange(4, TamanhoPacote.ToString(), TamanhoPacote.ToString());
            resposta.Fim(Resposta.Done, 0, 0, 0);
            return true;
        }

        #endregion

        #region Transações

        /// <summary>Pedidos do gerente de transações: iniciar (5), confirmar (7), desfazer (8).</summary>
        private void Transacao(byte[] dados, Resposta resposta)
        {
            int pedido = BitConverter.ToUInt16(dados, PulaCabecalhos(dados));
            byte[] descritor = BitConverter.GetBytes(transacao);
            try
            {
                switch (pedido)
                {
                    // Only the request type is read; the isolation level and transaction name that
                    // follow a begin request are ignored, unlike SQL Server, which applies them.
                    case 5:
                        ExecutaNoBanco("BEGIN");
                        transacao = DateTime.Now.Ticks;
                        resposta.EnvChange(8, BitConverter.GetBytes(transacao), new byte[0]);
                        break;
                    case 7:
                    case 8:
                        if (transacao != 0)
                            ExecutaNoBanco(pedido == 7 ? "COMMIT" : "ROLLBACK");
                        transacao = 0;
                        resposta.EnvChange(pedido == 7 ? 9 : 10, new byte[0], descritor);
                        break;
                    default:
                        // Requests such as saving a savepoint or promoting to a distributed
                        // transaction, which SQL Server serves, end here as an error.
                        throw new NotSupportedException("Pedido de transação não suportado: " + pedido);
                }
                resposta.Fim(Resposta.Done, 0, 0, 0);
            }
            catch (Exception ex)
            {
                resposta.Erro(50000, 16, ex.Message);
                resposta.Fim(Resposta.Done, Resposta.DoneErro, 0, 0);
            }
        }

        private void ExecutaNoBanco(String sql)
        {
            using (SqliteCommand cmd = new SqliteCommand(sql, banco))
                cmd.ExecuteNonQuery();
        }

        #endregion

        #region Comandos

        /// <summary>RPC: só sp_executesql (ProcID 10), com o comando, as declarações e os parâmetros.</summary>
        private void ExecutaRpc(byte[] dados, Resposta resposta)
        {
            try
            {
                Leitor leitor = new Leitor(dados, PulaCabecalhos(dados));
                int tamanhoNome = leitor.UShort();
                String procedimento = tamanhoNome == 0xFFFF ? (leitor.UShort() == 10 ? "sp_executesql" : "?") : leitor.Texto(tamanhoNome);
                if (!procedimento.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                    throw new NotSupportedException("Could not find stored procedure '" + procedimento + "'.");
                leitor.UShort();

                List<KeyValuePair<String, object>> parametros = new List<KeyValuePair<String, object>>();
                while (!leitor.Fim)
                {
                    String nome = leitor.Texto(leitor.Byte());
                    // The status flags are skipped and no RETURNVALUE token is ever sent, so
                    // output parameters never come back, unlike SQL Server.
                    leitor.Byte();
                    parametros.Add(new KeyValuePair<String, object>(nome, leitor.Valor()));
                }
                String sql = (String)parametros[0].Value;
                parametros.RemoveRange(0, Math.Min(2, parametros.Count));
                Executa(sql, parametros, resposta);
            }
            catch (Exception ex)
            {
                resposta.Erro(50000, 16, ex.Message);
                resposta.Fim(Resposta.DoneProc, Resposta.DoneErro, 0, 0);
            }
        }

        /// <summary>
        /// Traduz o lote e executa cada comando: resultado (COLMETADATA, ROW) e DONE com a contagem. Com
        /// parâmetros (RPC) fecha com RETURNSTATUS e DONEPROC. Um erro encerra o lote com o token ERROR.
        /// </summary>
        private void Executa(String lote, List<KeyValuePair<String, object>> parametros, Resposta resposta)
        {
            byte fimComando = parametros == null ? Resposta.Done : Resposta.DoneInProc;
            byte fimLote = parametros == null ? Resposta.Done : Resposta.DoneProc;
            try
            {
                foreach (String comando in TradutorSql.Traduz(lote))
                {
                    using (SqliteCommand cmd = new SqliteCommand(comando, banco))
                    {
                        if (parametros != null)
                        {
                            foreach (KeyValuePair<String, object> parametro in parametros)
                            {
                                if (Regex.IsMatch(comando, Regex.Escape(parametro.Key) + @"\b"))
                                    cmd.Parameters.Add(new SqliteParameter(parametro.Key, parametro.Value ?? DBNull.Value));
                            }
                        }
                        using (SqliteDataReader leitor = cmd.ExecuteReader())
                        {
                            if (leitor.FieldCount > 0)
                            {
                                String[] nomes = new String[leitor.FieldCount];
                                Type[] tipos = new Type[leitor.FieldCount];
                                for (int i = 0; i < nomes.Length; i++)
                                {
                                    nomes[i] = leitor.GetName(i);
                                    tipos[i] = leitor.GetFieldType(i);
                                }
                                List<object[]> linhas = new List<object[]>();
                                while (leitor.Read())
                                {
                                    object[] linha = new object[nomes.Length];
                                    for (int i = 0; i < nomes.Length; i++)
                                        linha[i] = LeValor(leitor, i);
                                    linhas.Add(linha);
                                }
                                resposta.Resultado(nomes, tipos, linhas);
                                resposta.Fim(fimComando, Resposta.DoneMais | Resposta.DoneContagem, 0xC1, linhas.Count);
                            }
                            else
                            {
                                leitor.Close();
                                bool contagem = leitor.RecordsAffected >= 0 && !comando.StartsWith("CREATE", StringComparison.OrdinalIgnoreCase);
                                resposta.Fim(fimComando, (ushort)(Resposta.DoneMais | (contagem ? Resposta.DoneContagem : 0)), 0xC3, Math.Max(0, leitor.RecordsAffected));
                            }
                        }
                    }
                }
                if (parametros != null)
                    resposta.ReturnStatus(0);
                resposta.Fim(fimLote, 0, 0, 0);
            }
            catch (Exception ex)
            {
                // Every failure is reported as number 50000, class 16, with SQLite's own message,
                // instead of SQL Server's error number and text for that failure.
                resposta.Erro(50000, 16, ex.Message);
                resposta.Fim(fimLote, Resposta.DoneErro, 0, 0);
            }
        }

        /// <summary>O valor já no tipo .NET da coluna declarada; texto quando não converte (ex.: texto numa coluna decimal).</summary>
        private static object LeValor(SqliteDataReader leitor, int i)
        {
            if (leitor.IsDBNull(i))
                return null;
            try
            {
                return leitor.GetValue(i);
            }
            catch (Exception)
            {
                return leitor.GetString(i);
            }
        }

        #endregion
    }
}
