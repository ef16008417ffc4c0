/*
 * Lists the NCM codes used by products that are missing from tblNCM, lets the user type a
 * replacement for each, and writes the replacements back. The constructor fills the grid from
 * PreencheGrid. That method joins a per-code product count from Produtos with a comparative CSV
 * read through mdImportaNCM, and attaches the affected products as a detail level.
 * CellValueChanging saves the row's current newNCM in AuxNewNCM so that CellValueChanged can
 * restore it when the typed code is not in tblNCM. Gravar sends only the rows that have a new code
 * to AtualizaNCMProdutos and then closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Views.Base;
using melvelin.ferramentas.integracao.ncm.BO;
using melvelin.ferramentas.integracao.ncm.Classes;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.Data;
using System.Linq;
using DevExpress.XtraEditors;
using melvelin.ferramentas.integracao.ncm.Forms;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace melvelin.ferramentas.integracao.ncm.Forms
{
    public class frmEditarNCMs : Form // Listagem de NCMs
    {
        #region[Variaveis]
        /// <summary>
        /// Holds the row's newNCM from before the current edit. CellValueChanging sets it and
        /// CellValueChanged reads it back to undo an invalid entry.
        /// </summary>
        private String AuxNewNCM;

        internal LabelControl lblTitulo;
        public PanelControl Panel2;
        protected PictureBox pictureBox2;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
        private PanelControl panelControl1;
        internal SimpleButton btnImportarNCM;
        internal SimpleButton btnCancelar;
        private GridControl gcNCMs;
        private GridView gvNCMs;
        private GridColumn oldNCM;
        private GridColumn oldDS;
        private GridColumn Contador;
        private GridColumn newNCM;
        private GridColumn newDS;
        private BindingSource tableNewNCMBindingSource;
        private GridView gvNCMsProdutos;
        private GridColumn colCodigoDoProduto;
        private GridColumn colNomeDoProduto;
        private GridColumn colNCM_Produto;

        /// <summary>
        /// Shared helper used for every query, for the CSV read and for the final update.
        /// </summary>
        mdImportaNCM Importador = new mdImportaNCM();
        string LinkCSVNovoNCM = "http://downloads.example/Arquivos/NCM/tabela_ncm_comparativa.csv";

        private IContainer components = null;
        #endregion

        #region[Métodos]
        /// <summary>
        /// Método construtor do formulário de consulta NCMs
        /// </summary>
        public frmEditarNCMs()
        {
            InitializeComponent();
            // Replaces the design-time binding source with the list. When PreencheGrid returns
            // null the grid shows no rows, and Gravar then reports that nothing was changed.
            gcNCMs.DataSource = PreencheGrid();
        }
        /// <summary>
        /// Método para carregar os NCM's para edição
        /// </summary>
        private List<TableNewNCM> PreencheGrid()
        {
            // The wait form has to be closed on every return path, which is why both early exits
            // call CloseForm before returning.
            SplashScreenManager.ShowDefaultWaitForm("Processando...", "Aguarde");
            StringBuilder sql = new StringBuilder();
            sql.Clear();
            sql.Append(" SELECT NO_Codigo_NCM AS oldNCM, COUNT(*) Contador FROM Produtos ");
            // Only codes that are absent from tblNCM and are not '00000000' are listed, each with
            // the number of products that use it.
            sql.Append(" WHERE NO_Codigo_NCM <> '00000000' AND NO_Codigo_NCM NOT IN (SELECT NO_NCM FROM tblNCM) ");
            sql.Append(" GROUP BY NO_Codigo_NCM ");
            DataTable dt1 = Importador.RetornaTable(sql.ToString());
            if (dt1 == null)
            {
                SplashScreenManager.CloseForm();
                return null;
            }
            // A null result from either the grouping query or the CSV read aborts the whole load.
            List<CsvNovoNCM> csv = Importador.RetornaCSVNovoNCM(LinkCSVNovoNCM);
            if (csv == null)
            {
                SplashScreenManager.CloseForm();
                return null;
            }
            sql.Clear();
            sql.Append(" SELECT CódigoDeBarra AS CD_Produto, NomeDoProduto FROM Produtos ");
            // Kept as a format template: {0} is filled in for each code inside the loop, using the
            // same filters as the grouping query.
            sql.Append(" WHERE NO_Codigo_NCM = '{0}' AND NO_Codigo_NCM <> '00000000' AND NO_Codigo_NCM NOT IN (SELECT NO_NCM FROM tblNCM) ");
            List<TableNewNCM> lst = new List<TableNewNCM>();
            foreach (DataRow row in dt1.Rows)
            {
                TableNewNCM tk = new TableNewNCM();
                // Codes with no matching CSV row are still listed, but with empty descriptions and
                // no suggested new code.
                CsvNovoNCM csvrow = csv.Find(x => x.oldNCM == row["oldNCM"].ToString());
                tk.oldNCM = row["oldNCM"].ToString();
                tk.contador = (int)row["Contador"];
                if (csvrow != null)
                {
                    tk.oldDescricao = csvrow.oldDescricao;
                    tk.newNCM = csvrow.newNCM;
                    tk.newDescricao = csvrow.newDescricao;
                }
                // Doubling single quotes keeps the code inside the quoted SQL literal.
                DataTable dtprods = Importador.RetornaTable(String.Format(sql.ToString(), row["oldNCM"].ToString().Replace("'", "''")));
                List<Produtos> prods = new List<Produtos>();
                foreach (DataRow rw in dtprods.Rows)
                {
                    Produtos p = new Produtos();
                    p.CodigoDoProduto = rw["CD_Produto"].ToString();
                    p.NomeDoProduto = rw["NomeDoProduto"].ToString();
                    // Products take the CSV suggestion, so the detail grid shows the code they
                    // would receive.
                    if (tk.newNCM != null) p.NovoNCM_Produto = tk.newNCM;
                    prods.Add(p);
                }
                tk.Produtos = prods;
                lst.Add(tk);
            }
            SplashScreenManager.CloseForm();
            return lst;
        }

        private void gvNCMs_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            List<TableNewNCM> alt = (List<TableNewNCM>)gcNCMs.DataSource;
            // The edited row is taken from the focused row handle, not from e.
            TableNewNCM NCM = (TableNewNCM)gvNCMs.GetRow(gvNCMs.FocusedRowHandle);
            
            String sql = "SELECT * FROM tblNCM WHERE NO_NCM = '{0}'";
            // A null newNCM is searched as an empty string, so it is rejected unless tblNCM holds
            // an empty code.
            DataTable check = Importador.RetornaTable(String.Format(sql.ToString(), (NCM.newNCM ?? String.Empty).Replace("'", "''")));
            if(check.Rows.Count > 0)
            {
                // For a valid code, the description is taken from tblNCM and every product of that
                // row gets the new code. RefreshDataSource makes both grid levels show the change.
                NCM.newDescricao = check.Rows[0]["DS_NCM"].ToString();
                TableNewNCM novo = alt.Find(x => x.oldNCM == NCM.oldNCM);
                foreach(Produtos prod in novo.Produtos)
                {
                    prod.NovoNCM_Produto = NCM.newNCM;
                }
                gcNCMs.RefreshDataSource();
            }
            else
            {
                // Restores the value saved before the edit. For example, a CSV suggestion stays in
                // place after the user types an unknown code.
                NCM.newNCM = AuxNewNCM;
                MessageBox.Show("Digite um NCM válido para prosseguir.", "Atualizador de NCM dos Produtos", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            
        }

        private void gvNCMs_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            TableNewNCM NCM = (TableNewNCM)gvNCMs.GetRow(gvNCMs.FocusedRowHandle);
            AuxNewNCM = NCM.newNCM;
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnImportarNCM_Click(object sender, EventArgs e)
        {
            SplashScreenManager.ShowDefaultWaitForm("Processando...", "Aguarde");
            List<TableNewNCM> alt = (List<TableNewNCM>)gcNCMs.DataSource;
            // Rows still without a new code are skipped, and a null data source gives an empty
            // list, which leads to the warning.
            List<TableNewNCM> lst = alt == null ? new List<TableNewNCM>() : alt.FindAll(x => !String.IsNullOrEmpty(x.newNCM));
            if(lst.Count > 0)
            {
                Importador.AtualizaNCMProdutos(lst);
                MessageBox.Show("NCM's dos produtos atualizados com sucesso.", "Atualizador de NCM dos Produtos", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("Nenhum NCM foi alterado.", "Atualizador de NCM dos Produtos", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            SplashScreenManager.CloseForm();
            // The form closes in both branches, whether or not anything was saved.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            GridLevelNode gridLevelNode1 = new GridLevelNode();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmEditarNCMs));
            gvNCMsProdutos = new GridView();
            colCodigoDoProduto = new GridColumn();
            colNomeDoProduto = new GridColumn();
            colNCM_Produto = new GridColumn();
            gcNCMs = new GridControl();
            tableNewNCMBindingSource = new BindingSource();
            gvNCMs = new GridView();
            oldNCM = new GridColumn();
            oldDS = new GridColumn();
            Contador = new GridColumn();
            newNCM = new GridColumn();
            newDS = new GridColumn();
            lblTitulo = new LabelControl();
            Panel2 = new PanelControl();
            pictureBox2 = new PictureBox();
            defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel();
            panelControl1 = new PanelControl();
            btnImportarNCM = new SimpleButton();
            btnCancelar = new SimpleButton();
            ((ISupportInitialize)gvNCMsProdutos).BeginInit();
            ((ISupportInitialize)gcNCMs).BeginInit();
            ((ISupportInitialize)tableNewNCMBindingSource).BeginInit();
            ((ISupportInitialize)gvNCMs).BeginInit();
            ((ISupportInitialize)Panel2).BeginInit();
            Panel2.SuspendLayout();
            ((ISupportInitialize)pictureBox2).BeginInit();
            ((ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            SuspendLayout();
            // 
            // gvNCMsProdutos
            // 
            gvNCMsProdutos.Columns.AddRange(new GridColumn[] { colCodigoDoProduto, colNomeDoProduto, colNCM_Produto });
            gvNCMsProdutos.GridControl = gcNCMs;
            gvNCMsProdutos.Name = "gvNCMsProdutos";
            // 
            // colCodigoDoProduto
            // 
            colCodigoDoProduto.Caption = "Código";
            colCodigoDoProduto.FieldName = "CodigoDoProduto";
            colCodigoDoProduto.Name = "colCodigoDoProduto";
            colCodigoDoProduto.OptionsColumn.AllowEdit = false;
            colCodigoDoProduto.OptionsColumn.ReadOnly = true;
            colCodigoDoProduto.Visible = true;
            colCodigoDoProduto.VisibleIndex = 1;
            // 
            // colNomeDoProduto
            // 
            colNomeDoProduto.Caption = "Nome";
            colNomeDoProduto.FieldName = "NomeDoProduto";
            colNomeDoProduto.Name = "colNomeDoProduto";
            colNomeDoProduto.OptionsColumn.AllowEdit = false;
            colNomeDoProduto.OptionsColumn.ReadOnly = true;
            colNomeDoProduto.Visible = true;
            colNomeDoProduto.VisibleIndex = 0;
            // 
            // colNCM_Produto
            // 
            colNCM_Produto.Caption = "NCM";
            colNCM_Produto.FieldName = "NovoNCM_Produto";
            colNCM_Produto.Name = "colNCM_Produto";
            colNCM_Produto.OptionsColumn.AllowEdit = false;
            colNCM_Produto.OptionsColumn.ReadOnly = true;
            colNCM_Produto.Visible = true;
            colNCM_Produto.VisibleIndex = 2;
            // 
            // gcNCMs
            // 
            gcNCMs.DataSource = tableNewNCMBindingSource;
            gcNCMs.Dock = DockStyle.Fill;
            gcNCMs.EmbeddedNavigator.Margin = new Padding(3, 2, 3, 2);
            gridLevelNode1.LevelTemplate = gvNCMsProdutos;
            gridLevelNode1.RelationName = "Produtos";
            gcNCMs.LevelTree.Nodes.AddRange(new GridLevelNode[] { gridLevelNode1 });
            gcNCMs.Location = new Point(0, 47);
            gcNCMs.MainView = gvNCMs;
            gcNCMs.Margin = new Padding(3, 2, 3, 2);
            gcNCMs.Name = "gcNCMs";
            gcNCMs.Size = new Size(749, 271);
            gcNCMs.TabIndex = 93;
            gcNCMs.ViewCollection.AddRange(new BaseView[] { gvNCMs, gvNCMsProdutos });
            // 
            // tableNewNCMBindingSource
            // 
            tableNewNCMBindingSource.DataSource = typeof(TableNewNCM);
            // 
            // gvNCMs
            // 
            gvNCMs.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            gvNCMs.Columns.AddRange(new GridColumn[] { oldNCM, oldDS, Contador, newNCM, newDS });
            gvNCMs.GridControl = gcNCMs;
            gvNCMs.HorzScrollStep = 10;
            gvNCMs.Name = "gvNCMs";
            gvNCMs.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            gvNCMs.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            gvNCMs.OptionsBehavior.EditingMode = GridEditingMode.Inplace;
            gvNCMs.OptionsBehavior.ImmediateUpdateRowPosition = false;
            gvNCMs.OptionsBehavior.KeepFocusedRowOnUpdate = false;
            gvNCMs.OptionsBehavior.SummariesIgnoreNullValues = true;
            gvNCMs.OptionsCustomization.AllowGroup = false;
            gvNCMs.OptionsFind.AlwaysVisible = true;
            gvNCMs.OptionsFind.FindMode = FindMode.Always;
            gvNCMs.OptionsFind.FindNullPrompt = "Digite aqui o texto para pesquisar...";
            gvNCMs.OptionsFind.ShowClearButton = false;
            gvNCMs.OptionsFind.ShowCloseButton = false;
            gvNCMs.OptionsFind.ShowFindButton = false;
            gvNCMs.OptionsSelection.MultiSelect = true;
            gvNCMs.OptionsView.EnableAppearanceEvenRow = true;
            gvNCMs.OptionsView.EnableAppearanceOddRow = true;
            gvNCMs.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            gvNCMs.OptionsView.ShowGroupPanel = false;
            gvNCMs.CellValueChanged += new CellValueChangedEventHandler(gvNCMs_CellValueChanged);
            gvNCMs.CellValueChanging += new CellValueChangedEventHandler(gvNCMs_CellValueChanging);
            // 
            // oldNCM
            // 
            oldNCM.Caption = "NCM";
            oldNCM.FieldName = "oldNCM";
            oldNCM.MaxWidth = 75;
            oldNCM.MinWidth = 75;
            oldNCM.Name = "oldNCM";
            oldNCM.OptionsColumn.AllowEdit = false;
            oldNCM.OptionsColumn.ReadOnly = true;
            oldNCM.Visible = true;
            oldNCM.VisibleIndex = 0;
            oldNCM.Width = 85;
            // 
            // oldDS
            // 
            oldDS.Caption = "Descrição";
            oldDS.FieldName = "oldDescricao";
            oldDS.MaxWidth = 500;
            oldDS.MinWidth = 250;
            oldDS.Name = "oldDS";
            oldDS.OptionsColumn.AllowEdit = false;
            oldDS.OptionsColumn.ReadOnly = true;
            oldDS.Visible = true;
            oldDS.VisibleIndex = 1;
            oldDS.Width = 250;
            // 
            // Contador
            // 
            Contador.Caption = "Cont.";
            Contador.FieldName = "contador";
            Contador.MaxWidth = 50;
            Contador.MinWidth = 50;
            Contador.Name = "Contador";
            Contador.OptionsColumn.AllowEdit = false;
            Contador.OptionsColumn.ReadOnly = true;
            Contador.Visible = true;
            Contador.VisibleIndex = 2;
            Contador.Width = 50;
            // 
            // newNCM
            // 
            newNCM.Caption = "Novo NCM";
            newNCM.FieldName = "newNCM";
            newNCM.MaxWidth = 75;
            newNCM.MinWidth = 75;
            newNCM.Name = "newNCM";
            newNCM.Visible = true;
            newNCM.VisibleIndex = 3;
            // 
            // newDS
            // 
            newDS.Caption = "Nova Descrição";
            newDS.FieldName = "newDescricao";
            newDS.MinWidth = 250;
            newDS.Name = "newDS";
            newDS.OptionsColumn.AllowEdit = false;
            newDS.OptionsColumn.ReadOnly = true;
            newDS.Visible = true;
            newDS.VisibleIndex = 4;
            newDS.Width = 300;
            // 
            // lblTitulo
            // 
            lblTitulo.Appearance.Font = new Font("Calibri", 14.25F, FontStyle.Bold);
            lblTitulo.Location = new Point(48, 13);
            lblTitulo.Name = "lblTitulo";
            lblTitulo.Size = new Size(99, 23);
            lblTitulo.TabIndex = 5;
            lblTitulo.Text = "Editar NCMs";
            // 
            // Panel2
            // 
            Panel2.Appearance.BackColor = Color.FromArgb(228, 254, 230);
            Panel2.Appearance.Options.UseBackColor = true;
            Panel2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            Panel2.Controls.Add(lblTitulo);
            Panel2.Controls.Add(pictureBox2);
            Panel2.Dock = DockStyle.Top;
            Panel2.Location = new Point(0, 0);
            Panel2.Name = "Panel2";
            Panel2.Size = new Size(749, 47);
            Panel2.TabIndex = 89;
            // 
            // pictureBox2
            // 
            pictureBox2.BackColor = Color.Transparent;
            pictureBox2.Image = (Image)resources.GetObject("pictureBox2.Image");
            pictureBox2.Location = new Point(7, 7);
            pictureBox2.Margin = new Padding(3, 6, 3, 6);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new Size(33, 33);
            pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox2.TabIndex = 6;
            pictureBox2.TabStop = false;
            // 
            // defaultLookAndFeel1
            // 
            defaultLookAndFeel1.LookAndFeel.SkinName = "Office 2013 Light Gray";
            // 
            // panelControl1
            // 
            panelControl1.Controls.Add(btnImportarNCM);
            panelControl1.Controls.Add(btnCancelar);
            panelControl1.Dock = DockStyle.Bottom;
            panelControl1.Location = new Point(0, 318);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new Size(749, 37);
            panelControl1.TabIndex = 92;
            // 
            // btnImportarNCM
            // 
            btnImportarNCM.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnImportarNCM.Appearance.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnImportarNCM.Appearance.Options.UseFont = true;
            btnImportarNCM.Image = (Image)resources.GetObject("btnImportarNCM.Image");
            btnImportarNCM.Location = new Point(647, 5);
            btnImportarNCM.Name = "btnImportarNCM";
            btnImportarNCM.Size = new Size(90, 26);
            btnImportarNCM.TabIndex = 78;
            btnImportarNCM.Text = "Gravar";
            btnImportarNCM.Click += new EventHandler(btnImportarNCM_Click);
            // 
            // btnCancelar
            // 
            btnCancelar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancelar.Appearance.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnCancelar.Appearance.Options.UseFont = true;
            btnCancelar.Image = (Image)resources.GetObject("btnCancelar.Image");
            btnCancelar.Location = new Point(551, 5);
            btnCancelar.Name = "btnCancelar";
            btnCancelar.Size = new Size(90, 26);
            btnCancelar.TabIndex = 79;
            btnCancelar.TabStop = false;
            btnCancelar.Text = "Cancelar";
            btnCancelar.Click += new EventHandler(btnCancelar_Click);
            // 
            // frmEditarNCMs
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(749, 355);
            Controls.Add(gcNCMs);
            Controls.Add(panelControl1);
            Controls.Add(Panel2);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(3, 2, 3, 2);
            Name = "frmEditarNCMs";
            StartPosition = FormStartPosition.CenterParent;
            WindowState = FormWindowState.Maximized;
            ((ISupportInitialize)gvNCMsProdutos).EndInit();
            ((ISupportInitialize)gcNCMs).EndInit();
            ((ISupportInitialize)tableNewNCMBindingSource).EndInit();
            ((ISupportInitialize)gvNCMs).EndInit();
            ((ISupportInitialize)Panel2).EndInit();
            Panel2.ResumeLayout(false);
            Panel2.PerformLayout();
            ((ISupportInitialize)pictureBox2).EndInit();
            ((ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
