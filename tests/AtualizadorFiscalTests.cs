/*
 * Tests the Atualizador Fiscal end to end: its forms are opened or driven by clicks, and the
 * import routine (mdImportaNCM.Importacao) is called directly, against the database that the Banco
 * fixture serves. Links under Links are answered from tests/dados by a local proxy. Each test
 * starts from a fresh configuration file in the temp folder, the checked tables emptied and a
 * single empresa row with UF SP. Campo reads private controls by field name through reflection, so
 * tests can fill, click and read them. Afterwards the tests check the rows left in the tables and
 * the texts that Mensagens recorded.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using melvelin.ferramentas.integracao.ncm;
using melvelin.ferramentas.integracao.ncm.BO;
using melvelin.ferramentas.integracao.ncm.Forms;
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace melvelin.Tests
{
    /// <summary>
    /// Os trabalhos do Atualizador Fiscal (001) contra o substituto do SQL Server, com os links do
    /// programa servidos por um proxy local com os arquivos de tests/dados.
    /// </summary>
    [Collection("Banco")]
    public class AtualizadorFiscalTests
    {
        /// <summary>
        /// The folder whose files the proxy serves; the tests also read local files from it
        /// directly (tabelaNCM.json, the ipm folder).
        /// </summary>
        private static readonly String Dados = Path.Combine(Banco.Raiz, "tests", "dados");
        /// <summary>
        /// Static, so a single file server is started for the class and its port is shared by every
        /// test instance.
        /// </summary>
        private static readonly ServidorArquivos Proxy = new ServidorArquivos(Dados);
        /// <summary>
        /// Base of the links the form fields are expected to show, and of the URLs passed to
        /// Importa; the proxy answers these requests from Dados.
        /// </summary>
        private const String Links = "http://downloads.example/downloads/Arquivos/";

        private readonly Banco banco;

        public AtualizadorFiscalTests(Banco banco)
        {
            this.banco = banco;
            // Set for every test, since DefaultWebProxy is process-wide: any WebRequest that uses
            // the default proxy, including the program's downloads, goes to the local server.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Proxy.Porta);
            // configPath is static and read by the program, so a unique name per test keeps tests
            // from sharing or deleting each other's file; it must be set before
            // PreencherConfiguracoes and before any form is created.
            mdImportaNCM.configPath = Path.Combine(Path.GetTempPath(), "ConfiguracaoAtualizadorFiscal-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(mdImportaNCM.configPath, "{ \"Endereco\": \"" + banco.Servidor + "\", \"Base\": \"Loja\", \"Usuario\": \"sa\", \"Senha\": \"Senha123\", \"Estado\": \"SP\" }");
            // Every test starts from empty tables; the single empresa row with UF SP agrees with
            // the Estado written to the configuration above, which the SP links and the cbnUF
            // assertions rely on.
            banco.Executa("DELETE FROM Produtos; DELETE FROM tblNCM; DELETE FROM tblCEST; DELETE FROM tblPis_Cofins_Natureza; DELETE FROM tblCodigosReg1400; " +
                          "DELETE FROM tblCidades; DELETE FROM tblICMS_CD_ajustes; DELETE FROM tblParametros_empresa; INSERT INTO tblParametros_empresa (UF) VALUES ('SP')");
            // Runs only after the file and the empresa row exist, so whatever it reads sees this
            // test's values.
            new mdImportaNCM().PreencherConfiguracoes(false);
        }

        private static T Campo<T>(object objeto, String nome)
        {
            // Looks up an instance field, public or not, on the runtime type; an unknown name
            // makes GetField return null and the call throw NullReferenceException, so a renamed
            // control fails the test here.
            return (T)objeto.GetType().GetField(nome, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(objeto);
        }

        private static String Importa(String link, mdImportaNCM.Tipos_Importacao tipo, String uf = "")
        {
            // A new instance per call; the enum is passed as its int value and uf is "" unless a
            // test gives one.
            return new mdImportaNCM().Importacao(link, (int)tipo, uf);
        }

        /// <summary>Preenche e grava o frmConfiguracoes quando ele abre.</summary>
        private static Action<Form> Configura(String servidor, String banco)
        {
            // Handler for Mensagens.AoAbrirDialogo: other dialogs are left untouched, while
            // frmConfiguracoes is filled with the given server and database and the fixed sa
            // login, and then saved by clicking btnGravar.
            return form =>
            {
                if (!(form is frmConfiguracoes))
                    return;
                Campo<TextEdit>(form, "txtServidor").Text = servidor;
                Campo<TextEdit>(form, "txtBanco").Text = banco;
                Campo<TextEdit>(form, "txtUsuario").Text = "sa";
                Campo<TextEdit>(form, "txtSenha").Text = "Senha123";
                Campo<SimpleButton>(form, "btnGravar").PerformClick();
            };
        }

        #region Início e configurações

        [Fact]
        public void Inicio_PeloProgram_AbaDoUltimoArgumentoStatusEUFDaEmpresa()
        {
            object[] lido = null;
            // A Windows Forms timer, so Tick is raised on this thread and only while a message
            // loop runs here, which happens only once Main shows its form.
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    // Main is still running when ticks arrive, so the timer keeps polling every
                    // 200 ms until the form is among the open forms.
                    frmAtualizadorFiscal form = Application.OpenForms.OfType<frmAtualizadorFiscal>().FirstOrDefault();
                    if (form == null)
                        return;
                    // Stopped first so that no later tick reads or closes the form a second time.
                    timer.Stop();
                    // The values are copied while the form is open, because it is closed right
                    // after and they are checked only once Main has returned.
                    lido = new object[]
                    {
                        Campo<XtraTabControl>(form, "TabControl").SelectedTabPageIndex, Campo<LabelControl>(form, "lblConexao").Text,
                        Campo<TextEdit>(form, "txtArquivoIBPT").Text, Campo<ComboBox>(form, "cbnUF").Text, Campo<TextEdit>(form, "txtArquivosICMS").Text
                    };
                    // Closing the form is what lets the Invoke call below come back, so the test
                    // does not hang.
                    form.Close();
                };
                timer.Start();
                // Main is private and static, so it is found by name through reflection; the array
                // of three strings is its only argument.
                typeof(frmAtualizadorFiscal).Assembly.GetType("melvelin.ferramentas.integracao.ncm.Program")
                    .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new[] { "CEST", "IBPT", "" } });
            }

            // lido stays null if the tick never found the form, and indexing it then throws
            // instead of passing.
            Assert.Equal(2, lido[0]);
            Assert.Equal("Servidor: " + banco.Servidor + "  - Banco: Loja", lido[1]);
            Assert.Equal(Links + "IBPT/TabelaIBPTaxSP.csv", lido[2]);
            Assert.Equal("SP", lido[3]);
            Assert.Equal(Links + "Tabelas_ICMS/SP", lido[4]);
        }

        [Fact]
        public void Inicio_SemArquivoDeConfiguracao_AvisaEAbreConfiguracoes()
        {
            // Removed so that the form starts without a configuration file.
            File.Delete(mdImportaNCM.configPath);
            // The first dialog to open is answered by Configura with the test's server and Loja,
            // so the form's constructor can finish without a user.
            using (Mensagens mensagens = new Mensagens { AoAbrirDialogo = Configura(banco.Servidor, "Loja") })
            using (frmAtualizadorFiscal form = new frmAtualizadorFiscal())
            {
                // Exactly one message, the one asking for the connection settings, is shown before
                // the configuration dialog.
                Assert.Equal(new[] { "Preencha as configurações de conexão ao banco antes de utilizar o aplicativo." }, mensagens.Textos);
                Assert.Equal("Servidor: " + banco.Servidor + "  - Banco: Loja", Campo<LabelControl>(form, "lblConexao").Text);
                Assert.EndsWith("TabelaIBPTaxSP.csv", Campo<TextEdit>(form, "txtArquivoIBPT").Text);
            }
        }

        [Fact]
        public void Inicio_ComAConexaoDoProgramaChamador_UsaEstadoDadoEEscondeEditar()
        {
            // Passing the connection and RJ overrides the SP of both the file and the empresa row,
            // which the RJ link and the cbnUF text show.
            using (frmAtualizadorFiscal form = new frmAtualizadorFiscal(banco.Servidor, "Loja", "sa", "Senha123", "RJ"))
            {
                form.Show();
                Assert.False(Campo<SimpleButton>(form, "btnEditar").Visible);
                Assert.EndsWith("TabelaIBPTaxRJ.csv", Campo<TextEdit>(form, "txtArquivoIBPT").Text);
                Assert.Equal("RJ", Campo<ComboBox>(form, "cbnUF").Text);
                form.Close();
            }
        }

        [Fact]
        public void Configuracoes_BotaoEngrenagem_GravaArquivoEStatusAcompanha()
        {
            using (frmAtualizadorFiscal form = new frmAtualizadorFiscal())
            {
                form.Show();
                // The new server and database exist only in what the dialog saves; nothing
                // connects to them in this test.
                using (new Mensagens { AoAbrirDialogo = Configura("outro,1433", "Filial") })
                    Campo<SimpleButton>(form, "simpleButton1").PerformClick();

                Assert.Equal("Servidor: outro,1433  - Banco: Filial", Campo<LabelControl>(form, "lblConexao").Text);
                form.Close();
            }
            // Read after the form is closed: the saved JSON keeps the Estado SP from the
            // constructor, and the static config already holds the new server.
            String json = File.ReadAllText(mdImportaNCM.configPath);
            Assert.Contains("\"Base\": \"Filial\"", json);
            Assert.Contains("\"Estado\": \"SP\"", json);
            Assert.Equal("outro,1433", mdImportaNCM.config.Endereco);
        }

        #endregion

        #region Importações

        [Fact]
        public void NCM_SoCodigosDeItemComADescricaoDoCapituloEDaSubposicao()
        {
            // StartsWith, because the returned text may go on after this sentence.
            Assert.StartsWith("NCM's atualizados com sucesso.", Importa(Path.Combine(Dados, "tabelaNCM.json"), mdImportaNCM.Tipos_Importacao.NCM));

            DataTable ncms = banco.Consulta("SELECT NO_Capitulo, NO_Posicao, NO_Subposicao1, NO_Subposicao2, NO_Item, NO_NCM, DS_NCM FROM tblNCM ORDER BY NO_NCM");
            Assert.Equal(2, ncms.Rows.Count);
            // Of the file's entries, only two reach the table; the description joins the texts of
            // the chapter, the position and the item with " - " and " -- ".
            Assert.Equal(new object[] { "22", "2202", "22021", "220210", "2202100", "22021000", "Bebidas, líquidos alcoólicos e vinagres - Águas, incluindo as águas minerais -- Águas minerais" }, ncms.Rows[0].ItemArray);
            Assert.Equal("  De peso inferior a 3,5 kg", ncms.Rows[1]["DS_NCM"]);
        }

        [Fact]
        public void CEST_CelulaComVariosNCMsViraUmaLinhaPorNCMEOsProdutosRecebemOCEST()
        {
            // Product 3 has an NCM that the CEST file does not list, so its NO_CEST must stay
            // null.
            banco.Executa("INSERT INTO Produtos (CódigoDeBarra, NomeDoProduto, NO_Codigo_NCM) VALUES ('1', 'Água', '22021000'), ('2', 'Notebook', '84714100'), ('3', 'Outro', '99999999')");

            Assert.Equal("CEST's atualizados com sucesso.", Importa(Links + "CEST/TABELA-CEST.csv", mdImportaNCM.Tipos_Importacao.CEST));

            // Each row is joined as NCM-CEST, so a cell that lists several NCMs must yield one row
            // for each of them.
            Assert.Equal(new[] { "2202-1709900", "22021000-0300700", "84713012-2100100", "84714100-2100100" },
                banco.Consulta("SELECT NO_NCM, NO_CEST FROM tblCEST ORDER BY NO_NCM").Rows.Cast<DataRow>().Select(r => r[0] + "-" + r[1]));
            Assert.Equal(new object[] { "0300700", "2100100", DBNull.Value },
                banco.Consulta("SELECT NO_CEST FROM Produtos ORDER BY CódigoDeBarra").Rows.Cast<DataRow>().Select(r => r[0]));
        }

        [Fact]
        public void IBPT_AliquotasNoNCMEPercentualDosProdutosPelaOrigem()
        {
            banco.Executa("INSERT INTO tblNCM (NO_NCM, DS_NCM) VALUES ('22021000', 'Águas minerais'); " +
                          "INSERT INTO Produtos (CódigoDeBarra, NomeDoProduto, NO_Codigo_NCM, OrigemDoProduto) VALUES ('1', 'Nacional', '22021000', 0), ('2', 'Importado', '22021000', 1)");

            // Importa's uf argument is left empty; the SP file is chosen by the link itself.
            Assert.Equal("IBPT's atualizados com sucesso.", Importa(Links + "IBPT/TabelaIBPTaxSP.csv", mdImportaNCM.Tipos_Importacao.IBPT));

            Assert.Equal(new object[] { 13.45m, 17m, 18m, 0m }, banco.Consulta("SELECT PC_IF, PC_IFI, PC_IE, PC_IM FROM tblNCM").Rows[0].ItemArray);
            // The expected values add the state rate to a federal rate: 13.45 + 18 = 31.45 for
            // origin 0 and 17 + 18 = 35 for origin 1.
            Assert.Equal(new object[] { 31.45m, 35m }, banco.Consulta("SELECT PC_IBPT FROM Produtos ORDER BY CódigoDeBarra").Rows.Cast<DataRow>().Select(r => r[0]));
        }

        [Fact]
        public void NaturezasPISCOFINS_SoAsVigentesENaFaixaDoCST80_ComAProximaVersao()
        {
            // A row with version 3 already exists; the imported rows must carry version 4, and
            // this row must not survive (three rows, none with code 999).
            banco.Executa("INSERT INTO tblPis_Cofins_Natureza (NO_CST, CD_Naturaza, NO_Versao) VALUES ('4', '999', 3)");

            using (Mensagens mensagens = new Mensagens())
            {
                Assert.Equal("Naturezas atualizadas com sucesso.", Importa(Links + "NaturezaPisCofins/", mdImportaNCM.Tipos_Importacao.Nat_PISCOFINS));
                Assert.Empty(mensagens.Textos);
            }

            DataTable naturezas = banco.Consulta("SELECT NO_CST, DS_Grupo, CD_Naturaza, NO_NCM, PC_PIS, PC_Cofins, NO_Competencia_inicio, NO_Versao FROM tblPis_Cofins_Natureza ORDER BY CD_Naturaza");
            Assert.Equal(3, naturezas.Rows.Count);
            Assert.Equal(new object[] { "4", "Geral", "101", "22021000", 0m, 0m, "01012020", 4 }, naturezas.Rows[0].ItemArray);
            Assert.Equal(new object[] { "80", "Geral", "201", "27101259", 1.65m, 7.6m, "01012020", 4 }, naturezas.Rows[1].ItemArray);
            // The third row comes from a line with eight fields, which has no COFINS value, so
            // PC_Cofins is expected as 0.
            Assert.Equal(new object[] { 0.65m, 0m }, new[] { naturezas.Rows[2]["PC_PIS"], naturezas.Rows[2]["PC_Cofins"] }); // linha de oito campos, sem a COFINS
        }

        [Fact]
        public void IPM_OsQuinzeEstadosComDatasEmAnoMesDia()
        {
            Assert.Equal("IPM's atualizadas com sucesso.", Importa(Links + "IPM/", mdImportaNCM.Tipos_Importacao.IPM));

            // Banco.Executa returns a value that is compared with the count here, and below with
            // single fields.
            Assert.Equal(15, banco.Executa("SELECT COUNT(*) FROM tblCodigosReg1400"));
            Assert.Equal(new object[] { "SP001", "Item IPM", "20210301", "20221231" }, banco.Consulta("SELECT Codigo, Descricao, DT_Inicio, DT_Final FROM tblCodigosReg1400 WHERE UF = 'SP'").Rows[0].ItemArray);
            Assert.Equal("", banco.Executa("SELECT DT_Final FROM tblCodigosReg1400 WHERE UF = 'AC'"));
        }

        [Fact]
        public void IPM_UmEstadoFaltando_NaoAtualizaNada()
        {
            String pasta = Path.Combine(Path.GetTempPath(), "ipm-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            // Every file except the one with _TO$ in its name is copied, so one of the states the
            // import requires is missing.
            foreach (String arquivo in Directory.GetFiles(Path.Combine(Dados, "ipm")).Where(a => !a.Contains("_TO$")))
                File.Copy(arquivo, Path.Combine(pasta, Path.GetFileName(arquivo)));
            // This row must still be the only one afterwards, proving the table was left
            // untouched.
            banco.Executa("INSERT INTO tblCodigosReg1400 (Codigo, UF) VALUES ('ANTIGO', 'SP')");

            using (Mensagens mensagens = new Mensagens())
            {
                Assert.Equal("Tabelas de IPM não atualizadas.", Importa(pasta + "/", mdImportaNCM.Tipos_Importacao.IPM));
                Assert.Single(mensagens.Textos);
            }
            Assert.Equal("ANTIGO", banco.Executa("SELECT Codigo FROM tblCodigosReg1400"));
        }

        [Fact]
        public void TOM_CodigoNasCidadesPeloIBGE()
        {
            banco.Executa("INSERT INTO tblCidades (ID_Cidade, NM_Cidade) VALUES (3550308, 'São Paulo'), (3304557, 'Rio de Janeiro')");
            // Pooled connections from earlier tests are dropped, so the count below sees only the
            // connections this import opened.
            SqlConnection.ClearAllPools();

            Assert.Equal("Tabela de Municipio atualizado o cadastro TOM com sucesso.", Importa(Links + "TOM/municipios_tom.csv", mdImportaNCM.Tipos_Importacao.TOM));
            // Exactly one established connection is expected after the import.
            Assert.Equal(1, ConexoesAbertas()); // só a que voltou ao pool: a da verificação da conexão não fica aberta

            // Ordered by ID_Cidade descending, so São Paulo (3550308) comes first and gets the
            // code, while Rio de Janeiro stays null.
            Assert.Equal(new object[] { "7107", DBNull.Value }, banco.Consulta("SELECT ID_TOM FROM tblCidades ORDER BY ID_Cidade DESC").Rows.Cast<DataRow>().Select(r => r[0]));
        }

        /// <summary>As conexões TCP estabelecidas com a porta do substituto do SQL Server (lado do cliente).</summary>
        private int ConexoesAbertas()
        {
            // Servidor has the form host,port, and /proc/net/tcp shows ports as four uppercase hex
            // digits: port 1433 becomes ":0599".
            String porta = ":" + int.Parse(banco.Servidor.Split(',')[1]).ToString("X4");
            // After the header line, field 2 is the remote address and field 3 the state, where 01
            // means established; this works only on Linux.
            return File.ReadAllLines("/proc/net/tcp").Skip(1).Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .Count(c => c[2].EndsWith(porta) && c[3] == "01");
        }

        [Fact]
        public void ICMS_ArquivosDaUFSemRepetirCodigos()
        {
            Assert.Equal("Códigos de Ajuste de ICMS atualizados com sucesso.", Importa(Links + "Tabelas_ICMS/SP", mdImportaNCM.Tipos_Importacao.ICMS, "SP"));
            // Imported twice on purpose: the second run must not add the same adjustment codes
            // again, so still only two rows are expected.
            Assert.Equal("Códigos de Ajuste de ICMS atualizados com sucesso.", Importa(Links + "Tabelas_ICMS/SP", mdImportaNCM.Tipos_Importacao.ICMS, "SP"));

            Assert.Equal(new[] { "SP 010001 Crédito de ICMS 03/15/2021", "SP 90010001 Documento fiscal 01/01/2020" },
                banco.Consulta("SELECT DS_UF, CD_Ajuste, DS_Ajuste, DT_Ajuste FROM tblICMS_CD_ajustes ORDER BY CD_Ajuste").Rows.Cast<DataRow>().Select(r => String.Join(" ", r.ItemArray)));
        }

        [Fact]
        public void ErroDeSQL_DesfazOTruncateEMantemATabela()
        {
            banco.Executa("INSERT INTO tblNCM (NO_NCM, DS_NCM) VALUES ('11111111', 'Anterior')");
            String repetido = Path.Combine(Path.GetTempPath(), "ncm-" + Guid.NewGuid().ToString("N") + ".json");
            // The two entries share the same code, so the second insert fails partway through the
            // import.
            File.WriteAllText(repetido, "{ \"Nomenclaturas\": [ { \"Codigo\": \"2202.10.00\", \"Descricao\": \"A\" }, { \"Codigo\": \"2202.10.00\", \"Descricao\": \"B\" } ] }");

            using (Mensagens mensagens = new Mensagens())
            {
                Assert.Equal("Tabelas de NCM não atualizadas.", Importa(repetido, mdImportaNCM.Tipos_Importacao.NCM));
                Assert.Single(mensagens.Textos);
            }
            // Only the previous row remains, so the emptying done before the failed inserts was
            // undone.
            Assert.Equal("11111111", banco.Executa("SELECT NO_NCM FROM tblNCM"));
        }

        #endregion

        #region Tela

        [Fact]
        public void EditarNCMs_SugereDoComparativoAceitaSoNCMExistenteEGravaNosProdutos()
        {
            banco.Executa("INSERT INTO tblNCM (NO_NCM, DS_NCM) VALUES ('22029900', 'Outras bebidas'), ('33333333', 'Outro válido'); " +
                          "INSERT INTO Produtos (CódigoDeBarra, NomeDoProduto, NO_Codigo_NCM) VALUES ('1', 'Refrigerante', '22021000'), ('2', 'Suco', '22021000'), ('3', 'Outro', '11111111'), ('4', 'Atual', '22029900')");

            using (Mensagens mensagens = new Mensagens())
            using (frmEditarNCMs form = new frmEditarNCMs())
            {
                form.Show();
                // The grid control holds two DataGridViews, told apart only by how they are
                // docked: the NCMs fill it and the products are docked at the bottom.
                DataGridView[] grades = Campo<DevExpress.XtraGrid.GridControl>(form, "gcNCMs").Controls.OfType<DataGridView>().ToArray();
                DataGridView ncms = grades.Single(g => g.Dock == DockStyle.Fill), produtos = grades.Single(g => g.Dock == DockStyle.Bottom);
                Assert.Equal(new[] { "11111111  1  ", "22021000 Aguas antigas 2 22029900 Outras bebidas" },
                    ncms.Rows.Cast<DataGridViewRow>().Select(r => String.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))));

                // Selecting the second NCM row makes the lower grid list that NCM's products, both
                // with the suggested 22029900.
                ncms.CurrentCell = ncms[0, 1];
                Assert.Equal(new[] { "Refrigerante 1 22029900", "Suco 2 22029900" },
                    produtos.Rows.Cast<DataGridViewRow>().Select(r => String.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))));

                // Types into column 3 of the given row through its editing control, then returns
                // columns 3 and 4 so the test can see whether the NCM and its description were
                // accepted.
                Func<int, String, String> digita = (linha, ncm) =>
                {
                    ncms.CurrentCell = ncms[3, linha];
                    ncms.BeginEdit(true);
                    ncms.EditingControl.Text = ncm;
                    ncms.EndEdit();
                    return ncms[3, linha].Value + " " + ncms[4, linha].Value;
                };
                // 12345678 is not in tblNCM, so the suggestion stays and a message is shown.
                Assert.Equal("22029900 Outras bebidas", digita(1, "12345678"));
                Assert.Equal(new[] { "Digite um NCM válido para prosseguir." }, mensagens.Textos);
                Assert.Equal("33333333 Outro válido", digita(0, "33333333"));
                // digita moved the current row to row 0, so the lower grid now lists that row's
                // single product, carrying the new code.
                Assert.Equal("33333333", produtos.Rows[0].Cells[2].Value);

                Campo<SimpleButton>(form, "btnImportarNCM").PerformClick();
                Assert.Equal("NCM's dos produtos atualizados com sucesso.", mensagens.Textos.Last());
            }
            // Products 1 and 2 take the suggestion, product 3 the typed code, and product 4,
            // already on 22029900, stays as it was.
            Assert.Equal(new[] { "22029900", "22029900", "33333333", "22029900" },
                banco.Consulta("SELECT NO_Codigo_NCM FROM Produtos ORDER BY CódigoDeBarra").Rows.Cast<DataRow>().Select(r => r[0]));
        }

        [Fact]
        public void LinkOuArquivo_ArquivoLimpaOCampoEImportarSemOrigemOuSemUFAvisa()
        {
            using (Mensagens mensagens = new Mensagens())
            using (frmAtualizadorFiscal form = new frmAtualizadorFiscal())
            {
                form.Show();
                RadioGroup tipo = Campo<RadioGroup>(form, "gbTipoCEST");
                // The CEST tab is selected before the radio button is clicked, so the CEST
                // controls are the ones that react.
                Campo<XtraTabControl>(form, "TabControl").SelectedTabPage = Campo<XtraTabPage>(form, "TabCEST");
                ((RadioButton)tipo.Controls[1]).PerformClick();

                TextEdit arquivo = Campo<TextEdit>(form, "txtArquivoCEST");
                Assert.Equal(1, tipo.SelectedIndex);
                Assert.Equal("", arquivo.Text);
                Assert.False(arquivo.Enabled);
                Assert.True(Campo<SimpleButton>(form, "btnArquivoCEST").Visible);
                Assert.Equal("Selecione o Arquivo:", Campo<LabelControl>(form, "lblTitCEST").Text);

                // With the file field empty, this click must only show the first message; the ICMS
                // tab with no UF selected then gives the second.
                Campo<SimpleButton>(form, "btnImportarNCM").PerformClick();
                Campo<XtraTabControl>(form, "TabControl").SelectedTabPage = Campo<XtraTabPage>(form, "TabICMS");
                Campo<ComboBox>(form, "cbnUF").SelectedIndex = -1;
                Campo<SimpleButton>(form, "btnImportarNCM").PerformClick();

                Assert.Equal(new[] { "Selecione um arquivo ou insira o link antes de importar.", "A UF deve ser selecionada." }, mensagens.Textos);
                form.Close();
            }
        }

        #endregion
    }
}
