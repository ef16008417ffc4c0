/*
 * Drives a form that imports fiscal reference tables, one per tab, from a link or a local file
 * through a shared mdImportaNCM instance. The selected tab index (0 to 6) is the key every handler
 * uses to pick its text field, radio group and file button, and it is also passed to Importacao,
 * so tab order must stay in step with that method. The constructor picks between passed-in
 * connection details and stored settings, then fills each field with its default link. Changing
 * the radio group, importing or closing the settings dialog re-applies the current tab's
 * link-or-file layout through AlteraGrupo.
 */
using System;
using System.Windows.Forms;

namespace melvelin.ferramentas.integracao.ncm
{
    public partial class frmAtualizadorFiscal
    {
        #region Propriedades

        /// <summary>
        /// Rebuilt by RetornaLinkIBPT from LinkIBPTBase and the current state on each call.
        /// </summary>
        private string LinkIBPT;
        private BO.mdImportaNCM Importador = new BO.mdImportaNCM();
        /// <summary>
        /// True only when the caller passed every connection argument; later calls use it to decide
        /// whether to re-read the state and settings from storage.
        /// </summary>
        private bool TP_Inicializacao = false;
        private string LinkNCM = "https://portalunico.siscomex.gov.br/classif/api/publico/nomenclatura/download/json";
        private string LinkCEST = "http://downloads.example/downloads/Arquivos/CEST/TABELA-CEST.csv";
        private string LinkNaturezas = "http://downloads.example/downloads/Arquivos/NaturezaPisCofins/";
        private string LinkIBPTBase = "http://downloads.example/downloads/Arquivos/IBPT/TabelaIBPTax";
        private string LinkIPM = "http://downloads.example/downloads/Arquivos/IPM/";
        private string LinkTOM = "http://downloads.example/downloads/Arquivos/TOM/municipios_tom.csv";
        private string LinkICMS = "http://downloads.example/downloads/Arquivos/Tabelas_ICMS/";
        public Classes.Configuracao config { get; set; }

        #endregion

        #region Construtor
        public frmAtualizadorFiscal(string Host = null, string Database = null, string User = null, string Password = null, string Estado = null, string pAba = "")
        {
            InitializeComponent();

            // Modo de inicialização e visibilidade do botão Editar
            // All five connection arguments must be non-null for this to be true. Any missing one
            // leaves the form using the stored settings, with the Editar button shown.
            TP_Inicializacao = Host != null && Database != null && User != null && Password != null && Estado != null;
            if (TP_Inicializacao)
                btnEditar.Visible = false;

            // Configurações de Conexão
            Importador.PreencherConfiguracoes(TP_Inicializacao, Host, Database, User, Password, Estado);

            // Tipo Importação
            AlteraGrupo();

            // Seleciona aba
            if (!string.IsNullOrEmpty(pAba))
            {
                // These indexes follow the order the tabs were added to TabControl; an
                // unrecognised pAba leaves the selection unchanged.
                if (pAba == "NCM")
                    TabControl.SelectedTabPage = TabControl.TabPages[0];
                else if (pAba == "CEST")
                    TabControl.SelectedTabPage = TabControl.TabPages[1];
                else if (pAba == "IBPT")
                    TabControl.SelectedTabPage = TabControl.TabPages[2];
                else if (pAba == "PIS")
                    TabControl.SelectedTabPage = TabControl.TabPages[3];
                else if (pAba == "IPM")
                    TabControl.SelectedTabPage = TabControl.TabPages[4];
                else if (pAba == "TOM")
                    TabControl.SelectedTabPage = TabControl.TabPages[5];
                else if (pAba == "ICMS")
                    TabControl.SelectedTabPage = TabControl.TabPages[6];
            }
            // Padrão
            txtArquivoNCM.Text = LinkNCM;
            txtArquivoCEST.Text = LinkCEST;
            txtArquivoNaturezas.Text = LinkNaturezas;
            // Builds the link from the current state, e.g. state "SP" gives LinkIBPTBase followed
            // by "SP.csv".
            txtArquivoIBPT.Text = RetornaLinkIBPT();
            txtArquivosIPM.Text = LinkIPM;
            txtArquivosTOM.Text = LinkTOM;
            // getLinkICMS also sets the UF combo box, so it must run after InitializeComponent has
            // created it.
            txtArquivosICMS.Text = getLinkICMS();
            getConexao();
        }
        #endregion

        #region Funções
        private void btnArquivo_Click(object sender, EventArgs e)
        {
            var txtbox = new DevExpress.XtraEditors.TextEdit();
            var filter = "";
            var index = TabControl.SelectedTabPageIndex;
            // Only tabs 0 to 3 get a target field and file filter here; on other tabs the chosen
            // path goes into the TextEdit created above, which is on no form.
            if (index == 0)
            {
                txtbox = txtArquivoNCM;
                filter = "Json files (*.json)|*.json";
            }
            else if (index == 1)
            {
                txtbox = txtArquivoCEST;
                filter = "CSV files (*.csv)|*.csv";
            }
            else if (index == 2)
            {
                txtbox = txtArquivoIBPT;
                filter = "CSV files (*.csv)|*.csv";
            }
            else if (index == 3)
            {
                txtbox = txtArquivoNaturezas;
                filter = "Text|*.txt|All|*.*";
            }
            var openFile = new OpenFileDialog
            {
                Title = "Selecione um arquivo.",
                Filter = filter
            };
            // Cancelling the dialog leaves the field's current text untouched.
            if (openFile.ShowDialog() != DialogResult.OK)
                return;

            txtbox.Text = openFile.FileName;
        }

        /// <summary>
        /// Parameters are optional so the constructor, the import button and the settings button
        /// can call it directly, besides its use as the radio groups' SelectedIndexChanged handler.
        /// </summary>
        public void AlteraGrupo(object sender = null, EventArgs e = null)
        {
            var txt = new DevExpress.XtraEditors.TextEdit();
            var btn = new DevExpress.XtraEditors.SimpleButton();
            var group = new DevExpress.XtraEditors.RadioGroup();
            var title = new DevExpress.XtraEditors.LabelControl();
            var sLink = "";
            // The layout is chosen by the visible tab, not by sender; the ICMS tab (6) has no
            // branch, so the settings below then apply only to the fresh controls created above.
            var index = TabControl.SelectedTabPageIndex;
            if (index == 0)
            {
                txt = txtArquivoNCM;
                btn = btnArquivoNCM;
                group = gbTipoNCM;
                title = lblTitNCM;
                sLink = LinkNCM;
            }
            else if (index == 1)
            {
                txt = txtArquivoCEST;
                btn = btnArquivoCEST;
                group = gbTipoCEST;
                title = lblTitCEST;
                sLink = LinkCEST;
            }
            else if (index == 2)
            {
                txt = txtArquivoIBPT;
                btn = btnArquivoIBPT;
                group = gbTipoIBPT;
                title = lblTitIBPT;
                // Also refreshes the LinkIBPT field, so a state changed in settings shows up here.
                sLink = LinkIBPT = RetornaLinkIBPT();
            }
            else if (index == 3)
            {
                txt = txtArquivoNaturezas;
                btn = btnArquivoNaturezas;
                group = gbTipoNaturezas;
                title = lblTitNaturezas;
                sLink = LinkNaturezas;
            }
            else if (index == 4)
            {
                txt = txtArquivosIPM;
                btn = btnArquivosIPM;
                group = gbTipoIPM;
                title = lblTitIPM;
                sLink = LinkIPM;
            }
            else if (index == 5)
            {
                txt = txtArquivosTOM;
                btn = btnArquivosTOM;
                group = gbTipoTOM;
                title = lblTitTOM;
                sLink = LinkTOM;
            }

            // Index 1 is "Arquivo": the field is cleared, disabled, narrowed to 294 and moved to x
            // 114 with the file button shown, so a path can only come from the dialog; any other
            // index restores the default link at full width 360.
            title.Text = group.SelectedIndex == 1 ? "Selecione o Arquivo:" : "Insira o Link:";
            txt.Width = group.SelectedIndex == 1 ? 294 : 360;
            txt.Text = group.SelectedIndex == 1 ? "" : sLink;
            txt.Enabled = group.SelectedIndex == 1 ? false : true;
            txt.Location = group.SelectedIndex == 1 ? new System.Drawing.Point(114, 58) : new System.Drawing.Point(78, 58);
            btn.Visible = group.SelectedIndex == 1 ? true : false;
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnImportar_Click(object sender, EventArgs e)
        {
            var File = "";
            var index = TabControl.SelectedTabPageIndex;
            // The chosen text is captured before AlteraGrupo below runs, which matters because in
            // file mode that call clears the field.
            if (index == 0)
                File = txtArquivoNCM.Text;
            else if (index == 1)
                File = txtArquivoCEST.Text;
            else if (index == 2)
                File = txtArquivoIBPT.Text;
            else if (index == 3)
                File = txtArquivoNaturezas.Text;
            else if (index == 4)
                File = txtArquivosIPM.Text;
            else if (index == 5)
                File = txtArquivosTOM.Text;
            else if (index == 6)
                File = txtArquivosICMS.Text;
            if (string.IsNullOrEmpty(File))
                MessageBox.Show("Selecione um arquivo ou insira o link antes de importar.", "Importador Fiscal.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            //Codigo ICMS
            else if (index == 6 && string.IsNullOrEmpty(cbnUF.Text))
            {
                MessageBox.Show("A UF deve ser selecionada.", "Importador Fiscal.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cbnUF.Focus();
            }
            else
            {
                // Reloads the connection settings, without the constructor's host arguments,
                // before every import so edits made in the settings form take effect.
                Importador.PreencherConfiguracoes(TP_Inicializacao);
                AlteraGrupo();
                string UF = string.Empty;
                if (!string.IsNullOrEmpty(cbnUF.Text))
                    UF = cbnUF.Text;
                // Stops silently here; any message is left to ValidaConfiguracoes.
                if (!Importador.ValidaConfiguracoes())
                    return;
                // The tab index tells Importacao which table to load; an empty result shows no
                // message.
                var result = Importador.Importacao(File, index, UF);
                if (result != "")
                    MessageBox.Show(result, "Importador Fiscal.", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void btnConfig_Click(object sender, EventArgs e)
        {
            // This local shadows the config property; the property is refreshed afterwards by
            // getConexao.
            var config = new Forms.frmConfiguracoes();
            config.ShowDialog();
            // Re-applies the layout so a state changed in settings updates the IBPT link if that
            // tab is open.
            AlteraGrupo();
            getConexao();
        }

        private void btnEditar_Click(object sender, EventArgs e)
        {
            // Editing is only offered for NCM data, matching the button's enabled state set on tab
            // changes.
            if (TabControl.SelectedTabPageIndex != 0)
                return;
            var editar = new Forms.frmEditarNCMs();
            editar.ShowDialog();
        }

        /// <summary>
        /// Atualiza o link do arquivo de acordo com o Estado passado pelo Config ou Json.
        /// </summary>
        /// <returns>LinkIBPT</returns>
        private string RetornaLinkIBPT()
        {
            // When the form was opened with explicit arguments, the state passed to
            // PreencherConfiguracoes is kept; otherwise it is re-read and written into the shared
            // static config.
            if (!TP_Inicializacao)
            {
                BO.mdImportaNCM.config.Estado = Importador.RetornaEstado();
            }
            LinkIBPT = LinkIBPTBase + BO.mdImportaNCM.config.Estado + ".csv";
            return LinkIBPT;
        }

        private string getLinkICMS()
        {
            if (!TP_Inicializacao)
            {
                BO.mdImportaNCM.config.Estado = Importador.RetornaEstado();
            }
            var uf = BO.mdImportaNCM.config.Estado;
            // Setting the combo text can raise its SelectedValueChanged handler, which writes the
            // ICMS field from the same state.
            cbnUF.Text = uf;
            return $"{LinkICMS + uf}";
        }
        #endregion

        private void TabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // Keeps Editar usable only on the NCM tab, the same rule btnEditar_Click checks.
            if (TabControl.SelectedTabPageIndex == 0)
                btnEditar.Enabled = true;
            else
                btnEditar.Enabled = false;
        }

        private void cbnUF_SelectedValueChanged(object sender, EventArgs e)
        {
            // For example, choosing "RS" gives LinkICMS followed by "RS"; this overwrites any text
            // in the field.
            txtArquivosICMS.Text = LinkICMS + cbnUF.Text;
        }

        private void getConexao()
        {
            // Reset first so a failed read leaves the placeholder instead of details from an
            // earlier read.
            lblConexao.Text = "Servidor: ? Banco: ?";
            config = Importador.LerJSON(BO.mdImportaNCM.configPath);
            if (config != null)
            {
                lblConexao.Text = "Servidor: " + config.Endereco + "  - Banco: " + config.Base;
            }          
        }
    }
}
