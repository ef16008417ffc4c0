/*
 * Edits the four connection fields of a Configuracao. The constructor loads the saved file through
 * mdImportaNCM.LerJSON into config and fills the text boxes. Gravar copies the boxes back into
 * that same object, writes it with GravarJSON and closes the form. Cancelar closes without
 * writing. Callers can read config after the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using melvelin.ferramentas.integracao.ncm.BO;
using melvelin.ferramentas.integracao.ncm.Classes;

namespace melvelin.ferramentas.integracao.ncm.Forms
{
    /// <summary>
    /// Configurações de conexão ao banco, lidas de e gravadas em ConfiguracaoAtualizadorFiscal.json.
    /// </summary>
    public class frmConfiguracoes : Form // Configurações
    {
        #region[Variaveis]
        /// <summary>
        /// Configuração lida ao abrir, ou uma nova se não houver arquivo; depois de Gravar, a gravada.
        /// O Estado não é editado aqui (vem de tblParametros_empresa): fica o que foi lido.
        /// </summary>
        public Configuracao config;

        internal LabelControl lblTitulo;
        public PanelControl Panel2;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
        private PanelControl panelControl1;
        internal SimpleButton btnGravar;
        internal SimpleButton btnCancelar;
        private LabelControl lblServidor;
        private LabelControl lblBanco;
        private LabelControl lblUsuario;
        private LabelControl lblSenha;
        private TextEdit txtServidor;
        private TextEdit txtBanco;
        private TextEdit txtUsuario;
        private TextEdit txtSenha;

        /// <summary>
        /// Each form has its own mdImportaNCM, used here only to read and write the JSON file at
        /// mdImportaNCM.configPath.
        /// </summary>
        mdImportaNCM Importador = new mdImportaNCM();

        private IContainer components = null;
        #endregion

        #region[Métodos]
        /// <summary>
        /// Método construtor do formulário de configurações
        /// </summary>
        public frmConfiguracoes()
        {
            InitializeComponent();
            // When LerJSON returns null, a blank Configuracao is used instead, so config is never
            // null when Gravar fills it.
            config = Importador.LerJSON(mdImportaNCM.configPath) ?? new Configuracao();
            txtServidor.Text = config.Endereco;
            txtBanco.Text = config.Base;
            txtUsuario.Text = config.Usuario;
            txtSenha.Text = config.Senha;
        }

        private void btnGravar_Click(object sender, EventArgs e)
        {
            config.Endereco = txtServidor.Text;
            config.Base = txtBanco.Text;
            config.Usuario = txtUsuario.Text;
            config.Senha = txtSenha.Text;
            // Também passa a ser a configuração em uso.
            Importador.GravarJSON(mdImportaNCM.configPath, config);
            // Close runs only after the write returns, so if GravarJSON throws, the form stays
            // open and config already holds the edited values.
            Close();
        }

        private void btnCancelar_Click(object sender, EventArgs e)
        {
            // The text box edits are discarded, and config keeps the values read in the
            // constructor.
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

        /// <summary>
        /// The BeginInit and SuspendLayout calls at the top pair with the EndInit and ResumeLayout
        /// calls at the end, so the layout is applied in one pass; keep them paired when adding a
        /// control.
        /// </summary>
        private void InitializeComponent()
        {
            lblTitulo = new LabelControl();
            Panel2 = new PanelControl();
            defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel();
            panelControl1 = new PanelControl();
            btnGravar = new SimpleButton();
            btnCancelar = new SimpleButton();
            lblServidor = new LabelControl();
            lblBanco = new LabelControl();
            lblUsuario = new LabelControl();
            lblSenha = new LabelControl();
            txtServidor = new TextEdit();
            txtBanco = new TextEdit();
            txtUsuario = new TextEdit();
            txtSenha = new TextEdit();
            ((ISupportInitialize)Panel2).BeginInit();
            Panel2.SuspendLayout();
            ((ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            ((ISupportInitialize)txtServidor.Properties).BeginInit();
            ((ISupportInitialize)txtBanco.Properties).BeginInit();
            ((ISupportInitialize)txtUsuario.Properties).BeginInit();
            ((ISupportInitialize)txtSenha.Properties).BeginInit();
            SuspendLayout();
            // 
            // lblTitulo
            // 
            lblTitulo.Appearance.Font = new Font("Calibri", 14.25F, FontStyle.Bold);
            lblTitulo.Location = new Point(12, 12);
            lblTitulo.Name = "lblTitulo";
            lblTitulo.Size = new Size(120, 23);
            lblTitulo.TabIndex = 5;
            lblTitulo.Text = "Configurações";
            // 
            // Panel2
            // 
            Panel2.Appearance.BackColor = Color.FromArgb(228, 254, 230);
            Panel2.Appearance.Options.UseBackColor = true;
            Panel2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            Panel2.Controls.Add(lblTitulo);
            Panel2.Dock = DockStyle.Top;
            Panel2.Location = new Point(0, 0);
            Panel2.Name = "Panel2";
            Panel2.Size = new Size(364, 47);
            Panel2.TabIndex = 89;
            // 
            // lblServidor
            // 
            lblServidor.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            lblServidor.Location = new Point(12, 63);
            lblServidor.Name = "lblServidor";
            lblServidor.Size = new Size(46, 13);
            lblServidor.TabIndex = 0;
            lblServidor.Text = "Servidor:";
            // 
            // txtServidor
            // 
            txtServidor.Location = new Point(78, 58);
            txtServidor.Name = "txtServidor";
            txtServidor.Properties.AutoHeight = false;
            txtServidor.Size = new Size(270, 24);
            txtServidor.TabIndex = 1;
            // 
            // lblBanco
            // 
            lblBanco.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            lblBanco.Location = new Point(12, 93);
            lblBanco.Name = "lblBanco";
            lblBanco.Size = new Size(33, 13);
            lblBanco.TabIndex = 2;
            lblBanco.Text = "Banco:";
            // 
            // txtBanco
            // 
            txtBanco.Location = new Point(78, 88);
            txtBanco.Name = "txtBanco";
            txtBanco.Properties.AutoHeight = false;
            txtBanco.Size = new Size(270, 24);
            txtBanco.TabIndex = 3;
            // 
            // lblUsuario
            // 
            lblUsuario.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            lblUsuario.Location = new Point(12, 123);
            lblUsuario.Name = "lblUsuario";
            lblUsuario.Size = new Size(40, 13);
            lblUsuario.TabIndex = 4;
            lblUsuario.Text = "Usuário:";
            // 
            // txtUsuario
            // 
            txtUsuario.Location = new Point(78, 118);
            txtUsuario.Name = "txtUsuario";
            txtUsuario.Properties.AutoHeight = false;
            txtUsuario.Size = new Size(270, 24);
            txtUsuario.TabIndex = 5;
            // 
            // lblSenha
            // 
            lblSenha.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            lblSenha.Location = new Point(12, 153);
            lblSenha.Name = "lblSenha";
            lblSenha.Size = new Size(34, 13);
            lblSenha.TabIndex = 6;
            lblSenha.Text = "Senha:";
            // 
            // txtSenha
            // 
            txtSenha.Location = new Point(78, 148);
            txtSenha.Name = "txtSenha";
            txtSenha.Properties.AutoHeight = false;
            txtSenha.Properties.PasswordChar = '*';
            txtSenha.Size = new Size(270, 24);
            txtSenha.TabIndex = 7;
            // 
            // defaultLookAndFeel1
            // 
            defaultLookAndFeel1.LookAndFeel.SkinName = "Office 2013 Light Gray";
            // 
            // panelControl1
            // 
            panelControl1.Controls.Add(btnGravar);
            panelControl1.Controls.Add(btnCancelar);
            panelControl1.Dock = DockStyle.Bottom;
            panelControl1.Location = new Point(0, 186);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new Size(364, 37);
            panelControl1.TabIndex = 92;
            // 
            // btnGravar
            // 
            btnGravar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnGravar.Appearance.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnGravar.Appearance.Options.UseFont = true;
            btnGravar.Location = new Point(262, 5);
            btnGravar.Name = "btnGravar";
            btnGravar.Size = new Size(90, 26);
            btnGravar.TabIndex = 8;
            btnGravar.Text = "Gravar";
            btnGravar.Click += new EventHandler(btnGravar_Click);
            // 
            // btnCancelar
            // 
            btnCancelar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancelar.Appearance.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnCancelar.Appearance.Options.UseFont = true;
            btnCancelar.Location = new Point(166, 5);
            btnCancelar.Name = "btnCancelar";
            btnCancelar.Size = new Size(90, 26);
            btnCancelar.TabIndex = 9;
            btnCancelar.TabStop = false;
            btnCancelar.Text = "Cancelar";
            btnCancelar.Click += new EventHandler(btnCancelar_Click);
            // 
            // frmConfiguracoes
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(364, 223);
            Controls.Add(lblServidor);
            Controls.Add(txtServidor);
            Controls.Add(lblBanco);
            Controls.Add(txtBanco);
            Controls.Add(lblUsuario);
            Controls.Add(txtUsuario);
            Controls.Add(lblSenha);
            Controls.Add(txtSenha);
            Controls.Add(panelControl1);
            Controls.Add(Panel2);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmConfiguracoes";
            StartPosition = FormStartPosition.CenterParent;
            Text = ":: melvelin";
            ((ISupportInitialize)Panel2).EndInit();
            Panel2.ResumeLayout(false);
            Panel2.PerformLayout();
            ((ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            ((ISupportInitialize)txtServidor.Properties).EndInit();
            ((ISupportInitialize)txtBanco.Properties).EndInit();
            ((ISupportInitialize)txtUsuario.Properties).EndInit();
            ((ISupportInitialize)txtSenha.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
