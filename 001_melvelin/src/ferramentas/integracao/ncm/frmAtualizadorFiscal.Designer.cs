namespace melvelin.ferramentas.integracao.ncm
{
    partial class frmAtualizadorFiscal : global::System.Windows.Forms.Form
    {
        //Form reemplaza a Dispose para limpar a lista de componentes.
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //Requerido por el Diseñador de Windows Forms
        private global::System.ComponentModel.IContainer components;

        //NOTA: el Diseñador de Windows Forms necesita el siguiente procedimiento

        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new global::System.ComponentModel.Container();
            var resources = new global::System.ComponentModel.ComponentResourceManager(typeof(frmAtualizadorFiscal));
            simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            btnImportarNCM = new DevExpress.XtraEditors.SimpleButton();
            btnEditar = new DevExpress.XtraEditors.SimpleButton();
            btnCancelar = new DevExpress.XtraEditors.SimpleButton();
            Panel2 = new DevExpress.XtraEditors.PanelControl();
            lblTitulo = new DevExpress.XtraEditors.LabelControl();
            PictureBox1 = new global::System.Windows.Forms.PictureBox();
            TabControl = new DevExpress.XtraTab.XtraTabControl();
            TabNCM = new DevExpress.XtraTab.XtraTabPage();
            gcNCM = new DevExpress.XtraEditors.GroupControl();
            gbTipoNCM = new DevExpress.XtraEditors.RadioGroup();
            btnArquivoNCM = new DevExpress.XtraEditors.SimpleButton();
            lblTitNCM = new DevExpress.XtraEditors.LabelControl();
            txtArquivoNCM = new DevExpress.XtraEditors.TextEdit();
            TabCEST = new DevExpress.XtraTab.XtraTabPage();
            btnArquivoCEST = new DevExpress.XtraEditors.SimpleButton();
            lblTitCEST = new DevExpress.XtraEditors.LabelControl();
            txtArquivoCEST = new DevExpress.XtraEditors.TextEdit();
            gcCEST = new DevExpress.XtraEditors.GroupControl();
            gbTipoCEST = new DevExpress.XtraEditors.RadioGroup();
            TabIBPT = new DevExpress.XtraTab.XtraTabPage();
            btnArquivoIBPT = new DevExpress.XtraEditors.SimpleButton();
            lblTitIBPT = new DevExpress.XtraEditors.LabelControl();
            txtArquivoIBPT = new DevExpress.XtraEditors.TextEdit();
            gcIBPT = new DevExpress.XtraEditors.GroupControl();
            gbTipoIBPT = new DevExpress.XtraEditors.RadioGroup();
            TabNaturezas = new DevExpress.XtraTab.XtraTabPage();
            gcNaturezas = new DevExpress.XtraEditors.GroupControl();
            gbTipoNaturezas = new DevExpress.XtraEditors.RadioGroup();
            btnArquivoNaturezas = new DevExpress.XtraEditors.SimpleButton();
            lblTitNaturezas = new DevExpress.XtraEditors.LabelControl();
            txtArquivoNaturezas = new DevExpress.XtraEditors.TextEdit();
            TabIPM = new DevExpress.XtraTab.XtraTabPage();
            groupControl1 = new DevExpress.XtraEditors.GroupControl();
            gbTipoIPM = new DevExpress.XtraEditors.RadioGroup();
            btnArquivosIPM = new DevExpress.XtraEditors.SimpleButton();
            lblTitIPM = new DevExpress.XtraEditors.LabelControl();
            txtArquivosIPM = new DevExpress.XtraEditors.TextEdit();
            TabTOM = new DevExpress.XtraTab.XtraTabPage();
            lblTitTOM = new DevExpress.XtraEditors.LabelControl();
            btnArquivosTOM = new DevExpress.XtraEditors.SimpleButton();
            txtArquivosTOM = new DevExpress.XtraEditors.TextEdit();
            groupControl2 = new DevExpress.XtraEditors.GroupControl();
            gbTipoTOM = new DevExpress.XtraEditors.RadioGroup();
            TabICMS = new DevExpress.XtraTab.XtraTabPage();
            lblFTP_ICMS = new DevExpress.XtraEditors.LabelControl();
            txtArquivosICMS = new DevExpress.XtraEditors.TextEdit();
            cbnUF = new global::System.Windows.Forms.ComboBox();
            lblUF = new DevExpress.XtraEditors.LabelControl();
            defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(components);
            lblConexao = new DevExpress.XtraEditors.LabelControl();
            ((global::System.ComponentModel.ISupportInitialize)Panel2).BeginInit();
            Panel2.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)PictureBox1).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)TabControl).BeginInit();
            TabControl.SuspendLayout();
            TabNCM.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)gcNCM).BeginInit();
            gcNCM.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)gbTipoNCM.Properties).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)txtArquivoNCM.Properties).BeginInit();
            TabCEST.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)txtArquivoCEST.Properties).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)gcCEST).BeginInit();
            gcCEST.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)gbTipoCEST.Properties).BeginInit();
            TabIBPT.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)txtArquivoIBPT.Properties).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)gcIBPT).BeginInit();
            gcIBPT.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)gbTipoIBPT.Properties).BeginInit();
            TabNaturezas.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)gcNaturezas).BeginInit();
            gcNaturezas.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)gbTipoNaturezas.Properties).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)txtArquivoNaturezas.Properties).BeginInit();
            TabIPM.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)groupControl1).BeginInit();
            groupControl1.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)gbTipoIPM.Properties).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)txtArquivosIPM.Properties).BeginInit();
            TabTOM.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)txtArquivosTOM.Properties).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)groupControl2).BeginInit();
            groupControl2.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)gbTipoTOM.Properties).BeginInit();
            TabICMS.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)txtArquivosICMS.Properties).BeginInit();
            SuspendLayout();
            // 
            // simpleButton1
            // 
            simpleButton1.Appearance.Font = new global::System.Drawing.Font("Tahoma", 9.75F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            simpleButton1.Appearance.Options.UseFont = true;
            simpleButton1.Image = (global::System.Drawing.Image)resources.GetObject("simpleButton1.Image");
            simpleButton1.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            simpleButton1.Location = new global::System.Drawing.Point(6, 166);
            simpleButton1.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            simpleButton1.Name = "simpleButton1";
            simpleButton1.Size = new global::System.Drawing.Size(26, 26);
            simpleButton1.TabIndex = 89;
            simpleButton1.TabStop = false;
            simpleButton1.Click += new global::System.EventHandler(btnConfig_Click);
            // 
            // btnImportarNCM
            // 
            btnImportarNCM.Appearance.Font = new global::System.Drawing.Font("Tahoma", 9.75F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            btnImportarNCM.Appearance.Options.UseFont = true;
            btnImportarNCM.Image = (global::System.Drawing.Image)resources.GetObject("btnImportarNCM.Image");
            btnImportarNCM.Location = new global::System.Drawing.Point(681, 165);
            btnImportarNCM.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            btnImportarNCM.Name = "btnImportarNCM";
            btnImportarNCM.Size = new global::System.Drawing.Size(90, 26);
            btnImportarNCM.TabIndex = 85;
            btnImportarNCM.Text = "Importar";
            btnImportarNCM.Click += new global::System.EventHandler(btnImportar_Click);
            // 
            // btnEditar
            // 
            btnEditar.Appearance.Font = new global::System.Drawing.Font("Tahoma", 9.75F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            btnEditar.Appearance.Options.UseFont = true;
            btnEditar.Image = (global::System.Drawing.Image)resources.GetObject("btnEditar.Image");
            btnEditar.Location = new global::System.Drawing.Point(489, 165);
            btnEditar.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            btnEditar.Name = "btnEditar";
            btnEditar.Size = new global::System.Drawing.Size(90, 26);
            btnEditar.TabIndex = 87;
            btnEditar.TabStop = false;
            btnEditar.Text = "Editar";
            btnEditar.Click += new global::System.EventHandler(btnEditar_Click);
            // 
            // btnCancelar
            // 
            btnCancelar.Appearance.Font = new global::System.Drawing.Font("Tahoma", 9.75F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            btnCancelar.Appearance.Options.UseFont = true;
            btnCancelar.Image = (global::System.Drawing.Image)resources.GetObject("btnCancelar.Image");
            btnCancelar.Location = new global::System.Drawing.Point(585, 165);
            btnCancelar.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            btnCancelar.Name = "btnCancelar";
            btnCancelar.Size = new global::System.Drawing.Size(90, 26);
            btnCancelar.TabIndex = 86;
            btnCancelar.TabStop = false;
            btnCancelar.Text = "Cancelar";
            btnCancelar.Click += new global::System.EventHandler(btnCancelar_Click);
            // 
            // Panel2
            // 
            Panel2.Appearance.BackColor = global::System.Drawing.Color.FromArgb(228, 254, 230);
            Panel2.Appearance.Options.UseBackColor = true;
            Panel2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            Panel2.Controls.Add(lblTitulo);
            Panel2.Controls.Add(PictureBox1);
            Panel2.Dock = global::System.Windows.Forms.DockStyle.Top;
            Panel2.Location = new global::System.Drawing.Point(0, 0);
            Panel2.Name = "Panel2";
            Panel2.Size = new global::System.Drawing.Size(778, 47);
            Panel2.TabIndex = 90;
            // 
            // lblTitulo
            // 
            lblTitulo.Appearance.Font = new global::System.Drawing.Font("Calibri", 14.25F, global::System.Drawing.FontStyle.Bold);
            lblTitulo.Location = new global::System.Drawing.Point(44, 12);
            lblTitulo.Name = "lblTitulo";
            lblTitulo.Size = new global::System.Drawing.Size(140, 23);
            lblTitulo.TabIndex = 5;
            lblTitulo.Text = "Atualizador Fiscal";
            // 
            // PictureBox1
            // 
            PictureBox1.BackColor = global::System.Drawing.Color.Transparent;
            PictureBox1.Image = (global::System.Drawing.Image)resources.GetObject("PictureBox1.Image");
            PictureBox1.Location = new global::System.Drawing.Point(6, 7);
            PictureBox1.Margin = new global::System.Windows.Forms.Padding(3, 6, 3, 6);
            PictureBox1.Name = "PictureBox1";
            PictureBox1.Size = new global::System.Drawing.Size(33, 33);
            PictureBox1.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            PictureBox1.TabIndex = 3;
            PictureBox1.TabStop = false;
            // 
            // TabControl
            // 
            TabControl.Dock = global::System.Windows.Forms.DockStyle.Top;
            TabControl.Location = new global::System.Drawing.Point(0, 47);
            TabControl.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            TabControl.Name = "TabControl";
            TabControl.SelectedTabPage = TabNCM;
            TabControl.Size = new global::System.Drawing.Size(778, 115);
            TabControl.TabIndex = 91;
            TabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { TabNCM, TabCEST, TabIBPT, TabNaturezas, TabIPM, TabTOM, TabICMS });
            TabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(TabControl_SelectedPageChanged);
            // 
            // TabNCM
            // 
            TabNCM.Controls.Add(gcNCM);
            TabNCM.Controls.Add(btnArquivoNCM);
            TabNCM.Controls.Add(lblTitNCM);
            TabNCM.Controls.Add(txtArquivoNCM);
            TabNCM.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            TabNCM.Name = "TabNCM";
            TabNCM.Size = new global::System.Drawing.Size(776, 90);
            TabNCM.Text = "Atualizador NCM";
            // 
            // gcNCM
            // 
            gcNCM.Controls.Add(gbTipoNCM);
            gcNCM.Location = new global::System.Drawing.Point(3, 2);
            gcNCM.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            gcNCM.Name = "gcNCM";
            gcNCM.Size = new global::System.Drawing.Size(435, 43);
            gcNCM.TabIndex = 78;
            gcNCM.Text = "Tipo de Importação:";
            // 
            // gbTipoNCM
            // 
            gbTipoNCM.Location = new global::System.Drawing.Point(4, 16);
            gbTipoNCM.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            gbTipoNCM.Name = "gbTipoNCM";
            gbTipoNCM.Properties.Appearance.BackColor = global::System.Drawing.Color.FromArgb(246, 246, 246);
            gbTipoNCM.Properties.Appearance.Font = new global::System.Drawing.Font("Tahoma", 9.75F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            gbTipoNCM.Properties.Appearance.Options.UseBackColor = true;
            gbTipoNCM.Properties.Appearance.Options.UseFont = true;
            gbTipoNCM.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            gbTipoNCM.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] { new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Link"), new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Arquivo") });
            gbTipoNCM.Properties.ItemsLayout = DevExpress.XtraEditors.RadioGroupItemsLayout.Column;
            gbTipoNCM.Size = new global::System.Drawing.Size(428, 23);
            gbTipoNCM.TabIndex = 4;
            gbTipoNCM.SelectedIndexChanged += new global::System.EventHandler(AlteraGrupo);
            // 
            // btnArquivoNCM
            // 
            btnArquivoNCM.Appearance.Font = new global::System.Drawing.Font("Tahoma", 8.25F, global::System.Drawing.FontStyle.Bold);
            btnArquivoNCM.Appearance.Options.UseFont = true;
            btnArquivoNCM.Image = (global::System.Drawing.Image)resources.GetObject("btnArquivoNCM.Image");
            btnArquivoNCM.Location = new global::System.Drawing.Point(414, 58);
            btnArquivoNCM.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            btnArquivoNCM.Name = "btnArquivoNCM";
            btnArquivoNCM.Size = new global::System.Drawing.Size(24, 24);
            btnArquivoNCM.TabIndex = 1;
            btnArquivoNCM.Text = "…";
            btnArquivoNCM.Visible = false;
            btnArquivoNCM.Click += new global::System.EventHandler(btnArquivo_Click);
            // 
            // lblTitNCM
            // 
            lblTitNCM.Appearance.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Far;
            lblTitNCM.Location = new global::System.Drawing.Point(11, 63);
            lblTitNCM.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            lblTitNCM.Name = "lblTitNCM";
            lblTitNCM.Size = new global::System.Drawing.Size(61, 13);
            lblTitNCM.TabIndex = 0;
            lblTitNCM.Text = "Insira o Link:";
            // 
            // txtArquivoNCM
            // 
            txtArquivoNCM.AllowDrop = true;
            txtArquivoNCM.Location = new global::System.Drawing.Point(78, 58);
            txtArquivoNCM.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            txtArquivoNCM.Name = "txtArquivoNCM";
            txtArquivoNCM.Properties.AutoHeight = false;
            txtArquivoNCM.Size = new global::System.Drawing.Size(360, 24);
            txtArquivoNCM.TabIndex = 83;
            // 
            // TabCEST
            // 
            TabCEST.Controls.Add(btnArquivoCEST);
            TabCEST.Controls.Add(lblTitCEST);
            TabCEST.Controls.Add(txtArquivoCEST);
            TabCEST.Controls.Add(gcCEST);
            TabCEST.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            TabCEST.Name = "TabCEST";
            TabCEST.Size = new global::System.Drawing.Size(776, 90);
            TabCEST.Text = "Atualizador CEST";
            // 
            // btnArquivoCEST
            // 
            btnArquivoCEST.Appearance.Font = new global::System.Drawing.Font("Tahoma", 8.25F, global::System.Drawing.FontStyle.Bold);
            btnArquivoCEST.Appearance.Options.UseFont = true;
            btnArquivoCEST.Image = (global::System.Drawing.Image)resources.GetObject("btnArquivoCEST.Image");
            btnArquivoCEST.Location = new global::System.Drawing.Point(414, 58);
            btnArquivoCEST.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            btnArquivoCEST.Name = "btnArquivoCEST";
            btnArquivoCEST.Size = new global::System.Drawing.Size(24, 24);
            btnArquivoCEST.TabIndex = 81;
            btnArquivoCEST.Text = "…";
            btnArquivoCEST.Visible = false;
            btnArquivoCEST.Click += new global::System.EventHandler(btnArquivo_Click);
            // 
            // lblTitCEST
            // 
            lblTitCEST.Appearance.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Far;
            lblTitCEST.Location = new global::System.Drawing.Point(11, 63);
            lblTitCEST.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            lblTitCEST.Name = "lblTitCEST";
            lblTitCEST.Size = new global::System.Drawing.Size(61, 13);
            lblTitCEST.TabIndex = 80;
            lblTitCEST.Text = "Insira o Link:";
            // 
            // txtArquivoCEST
            // 
            txtArquivoCEST.AllowDrop = true;
            txtArquivoCEST.Location = new global::System.Drawing.Point(78, 58);
            txtArquivoCEST.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            txtArquivoCEST.Name = "txtArquivoCEST";
            txtArquivoCEST.Properties.AutoHeight = false;
            txtArquivoCEST.Size = new global::System.Drawing.Size(360, 24);
            txtArquivoCEST.TabIndex = 82;
            // 
            // gcCEST
            // 
            gcCEST.Controls.Add(gbTipoCEST);
            gcCEST.Location = new global::System.Drawing.Point(3, 2);
            gcCEST.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            gcCEST.Name = "gcCEST";
            gcCEST.Size = new global::System.Drawing.Size(435, 43);
            gcCEST.TabIndex = 79;
            gcCEST.Text = "Tipo de Importação:";
            // 
            // gbTipoCEST
            // 
            gbTipoCEST.Location = new global::System.Drawing.Point(4, 16);
            gbTipoCEST.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            gbTipoCEST.Name = "gbTipoCEST";
            gbTipoCEST.Properties.Appearance.BackColor = global::System.Drawing.Color.FromArgb(246, 246, 246);
            gbTipoCEST.Properties.Appearance.Font = new global::System.Drawing.Font("Tahoma", 9.75F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            gbTipoCEST.Properties.Appearance.Options.UseBackColor = true;
            gbTipoCEST.Properties.Appearance.Options.UseFont = true;
            gbTipoCEST.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            gbTipoCEST.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] { new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Link"), new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Arquivo") });
            gbTipoCEST.Properties.ItemsLayout = DevExpress.XtraEditors.RadioGroupItemsLayout.Column;
            gbTipoCEST.Size = new global::System.Drawing.Size(428, 23);
            gbTipoCEST.TabIndex = 4;
            gbTipoCEST.SelectedIndexChanged += new global::System.EventHandler(AlteraGrupo);
            // 
            // TabIBPT
            // 
            TabIBPT.Controls.Add(btnArquivoIBPT);
            TabIBPT.Controls.Add(lblTitIBPT);
            TabIBPT.Controls.Add(txtArquivoIBPT);
            TabIBPT.Controls.Add(gcIBPT);
            TabIBPT.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            TabIBPT.Name = "TabIBPT";
            TabIBPT.Size = new global::System.Drawing.Size(776, 90);
            TabIBPT.Text = "Atualizador IBPT";
            // 
            // btnArquivoIBPT
            // 
            btnArquivoIBPT.Appearance.Font = new global::System.Drawing.Font("Tahoma", 8.25F, global::System.Drawing.FontStyle.Bold);
            btnArquivoIBPT.Appearance.Options.UseFont = true;
            btnArquivoIBPT.Image = (global::System.Drawing.Image)resources.GetObject("btnArquivoIBPT.Image");
            btnArquivoIBPT.Location = new global::System.Drawing.Point(414, 58);
            btnArquivoIBPT.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            btnArquivoIBPT.Name = "btnArquivoIBPT";
            btnArquivoIBPT.Size = new global::System.Drawing.Size(24, 24);
            btnArquivoIBPT.TabIndex = 82;
            btnArquivoIBPT.Text = "…";
            btnArquivoIBPT.Visible = false;
            btnArquivoIBPT.Click += new global::System.EventHandler(btnArquivo_Click);
            // 
            // lblTitIBPT
            // 
            lblTitIBPT.Appearance.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Far;
            lblTitIBPT.Location = new global::System.Drawing.Point(11, 63);
            lblTitIBPT.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            lblTitIBPT.Name = "lblTitIBPT";
            lblTitIBPT.Size = new global::System.Drawing.Size(61, 13);
            lblTitIBPT.TabIndex = 81;
            lblTitIBPT.Text = "Insira o Link:";
            // 
            // txtArquivoIBPT
            // 
            txtArquivoIBPT.Location = new global::System.Drawing.Point(78, 58);
            txtArquivoIBPT.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            txtArquivoIBPT.Name = "txtArquivoIBPT";
            txtArquivoIBPT.Properties.AutoHeight = false;
            txtArquivoIBPT.Size = new global::System.Drawing.Size(360, 24);
            txtArquivoIBPT.TabIndex = 83;
            // 
            // gcIBPT
            // 
            gcIBPT.Controls.Add(gbTipoIBPT);
            gcIBPT.Location = new global::System.Drawing.Point(3, 2);
            gcIBPT.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            gcIBPT.Name = "gcIBPT";
            gcIBPT.Size = new global::System.Drawing.Size(435, 43);
            gcIBPT.TabIndex = 80;
            gcIBPT.Text = "Tipo de Importação:";
            // 
            // gbTipoIBPT
            // 
            gbTipoIBPT.Location = new global::System.Drawing.Point(4, 16);
            gbTipoIBPT.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            gbTipoIBPT.Name = "gbTipoIBPT";
            gbTipoIBPT.Properties.Appearance.BackColor = global::System.Drawing.Color.FromArgb(246, 246, 246);
            gbTipoIBPT.Properties.Appearance.Font = new global::System.Drawing.Font("Tahoma", 9.75F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            gbTipoIBPT.Properties.Appearance.Options.UseBackColor = true;
            gbTipoIBPT.Properties.Appearance.Options.UseFont = true;
            gbTipoIBPT.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            gbTipoIBPT.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] { new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Link"), new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Arquivo") });
            gbTipoIBPT.Properties.ItemsLayout = DevExpress.XtraEditors.RadioGroupItemsLayout.Column;
            gbTipoIBPT.Size = new global::System.Drawing.Size(428, 23);
            gbTipoIBPT.TabIndex = 4;
            gbTipoIBPT.SelectedIndexChanged += new global::System.EventHandler(AlteraGrupo);
            // 
            // TabNaturezas
            // 
            TabNaturezas.Controls.Add(gcNaturezas);
            TabNaturezas.Controls.Add(btnArquivoNaturezas);
            TabNaturezas.Controls.Add(lblTitNaturezas);
            TabNaturezas.Controls.Add(txtArquivoNaturezas);
            TabNaturezas.Name = "TabNaturezas";
            TabNaturezas.Size = new global::System.Drawing.Size(776, 90);
            TabNaturezas.Text = "Nat. PIS/COFINS";
            // 
            // gcNaturezas
            // 
            gcNaturezas.Controls.Add(gbTipoNaturezas);
            gcNaturezas.Location = new global::System.Drawing.Point(3, 2);
            gcNaturezas.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            gcNaturezas.Name = "gcNaturezas";
            gcNaturezas.Size = new global::System.Drawing.Size(435, 43);
            gcNaturezas.TabIndex = 86;
            gcNaturezas.Text = "Tipo de Importação:";
            // 
            // gbTipoNaturezas
            // 
            gbTipoNaturezas.Enabled = false;
            gbTipoNaturezas.Location = new global::System.Drawing.Point(4, 16);
            gbTipoNaturezas.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            gbTipoNaturezas.Name = "gbTipoNaturezas";
            gbTipoNaturezas.Properties.Appearance.BackColor = global::System.Drawing.Color.FromArgb(246, 246, 246);
            gbTipoNaturezas.Properties.Appearance.Font = new global::System.Drawing.Font("Tahoma", 9.75F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            gbTipoNaturezas.Properties.Appearance.Options.UseBackColor = true;
            gbTipoNaturezas.Properties.Appearance.Options.UseFont = true;
            gbTipoNaturezas.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            gbTipoNaturezas.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] { new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Link"), new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Arquivo") });
            gbTipoNaturezas.Properties.ItemsLayout = DevExpress.XtraEditors.RadioGroupItemsLayout.Column;
            gbTipoNaturezas.Size = new global::System.Drawing.Size(428, 23);
            gbTipoNaturezas.TabIndex = 4;
            gbTipoNaturezas.SelectedIndexChanged += new global::System.EventHandler(AlteraGrupo);
            // 
            // btnArquivoNaturezas
            // 
            btnArquivoNaturezas.Appearance.Font = new global::System.Drawing.Font("Tahoma", 8.25F, global::System.Drawing.FontStyle.Bold);
            btnArquivoNaturezas.Appearance.Options.UseFont = true;
            btnArquivoNaturezas.Image = (global::System.Drawing.Image)resources.GetObject("btnArquivoNaturezas.Image");
            btnArquivoNaturezas.Location = new global::System.Drawing.Point(587, 58);
            btnArquivoNaturezas.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            btnArquivoNaturezas.Name = "btnArquivoNaturezas";
            btnArquivoNaturezas.Size = new global::System.Drawing.Size(24, 24);
            btnArquivoNaturezas.TabIndex = 85;
            btnArquivoNaturezas.Text = "…";
            btnArquivoNaturezas.Visible = false;
            btnArquivoNaturezas.Click += new global::System.EventHandler(btnArquivo_Click);
            // 
            // lblTitNaturezas
            // 
            lblTitNaturezas.Appearance.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Far;
            lblTitNaturezas.Location = new global::System.Drawing.Point(11, 63);
            lblTitNaturezas.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            lblTitNaturezas.Name = "lblTitNaturezas";
            lblTitNaturezas.Size = new global::System.Drawing.Size(61, 13);
            lblTitNaturezas.TabIndex = 84;
            lblTitNaturezas.Text = "Insira o Link:";
            // 
            // txtArquivoNaturezas
            // 
            txtArquivoNaturezas.AllowDrop = true;
            txtArquivoNaturezas.Enabled = false;
            txtArquivoNaturezas.Location = new global::System.Drawing.Point(78, 58);
            txtArquivoNaturezas.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            txtArquivoNaturezas.Name = "txtArquivoNaturezas";
            txtArquivoNaturezas.Properties.AutoHeight = false;
            txtArquivoNaturezas.Size = new global::System.Drawing.Size(533, 24);
            txtArquivoNaturezas.TabIndex = 87;
            // 
            // TabIPM
            // 
            TabIPM.Controls.Add(groupControl1);
            TabIPM.Controls.Add(btnArquivosIPM);
            TabIPM.Controls.Add(lblTitIPM);
            TabIPM.Controls.Add(txtArquivosIPM);
            TabIPM.Name = "TabIPM";
            TabIPM.Size = new global::System.Drawing.Size(776, 90);
            TabIPM.Text = "Atualizador IPM";
            // 
            // groupControl1
            // 
            groupControl1.Controls.Add(gbTipoIPM);
            groupControl1.Location = new global::System.Drawing.Point(3, 2);
            groupControl1.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            groupControl1.Name = "groupControl1";
            groupControl1.Size = new global::System.Drawing.Size(435, 43);
            groupControl1.TabIndex = 90;
            groupControl1.Text = "Tipo de Importação:";
            // 
            // gbTipoIPM
            // 
            gbTipoIPM.Enabled = false;
            gbTipoIPM.Location = new global::System.Drawing.Point(4, 16);
            gbTipoIPM.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            gbTipoIPM.Name = "gbTipoIPM";
            gbTipoIPM.Properties.Appearance.BackColor = global::System.Drawing.Color.FromArgb(246, 246, 246);
            gbTipoIPM.Properties.Appearance.Font = new global::System.Drawing.Font("Tahoma", 9.75F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            gbTipoIPM.Properties.Appearance.Options.UseBackColor = true;
            gbTipoIPM.Properties.Appearance.Options.UseFont = true;
            gbTipoIPM.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            gbTipoIPM.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] { new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Link"), new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Arquivo") });
            gbTipoIPM.Properties.ItemsLayout = DevExpress.XtraEditors.RadioGroupItemsLayout.Column;
            gbTipoIPM.Size = new global::System.Drawing.Size(428, 23);
            gbTipoIPM.TabIndex = 4;
            gbTipoIPM.SelectedIndexChanged += new global::System.EventHandler(AlteraGrupo);
            // 
            // btnArquivosIPM
            // 
            btnArquivosIPM.Appearance.Font = new global::System.Drawing.Font("Tahoma", 8.25F, global::System.Drawing.FontStyle.Bold);
            btnArquivosIPM.Appearance.Options.UseFont = true;
            btnArquivosIPM.Image = (global::System.Drawing.Image)resources.GetObject("btnArquivosIPM.Image");
            btnArquivosIPM.Location = new global::System.Drawing.Point(587, 58);
            btnArquivosIPM.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            btnArquivosIPM.Name = "btnArquivosIPM";
            btnArquivosIPM.Size = new global::System.Drawing.Size(24, 24);
            btnArquivosIPM.TabIndex = 89;
            btnArquivosIPM.Text = "…";
            btnArquivosIPM.Visible = false;
            btnArquivosIPM.Click += new global::System.EventHandler(btnArquivo_Click);
            // 
            // lblTitIPM
            // 
            lblTitIPM.Appearance.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Far;
            lblTitIPM.Location = new global::System.Drawing.Point(11, 63);
            lblTitIPM.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            lblTitIPM.Name = "lblTitIPM";
            lblTitIPM.Size = new global::System.Drawing.Size(61, 13);
            lblTitIPM.TabIndex = 88;
            lblTitIPM.Text = "Insira o Link:";
            // 
            // txtArquivosIPM
            // 
            txtArquivosIPM.AllowDrop = true;
            txtArquivosIPM.Enabled = false;
            txtArquivosIPM.Location = new global::System.Drawing.Point(78, 58);
            txtArquivosIPM.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            txtArquivosIPM.Name = "txtArquivosIPM";
            txtArquivosIPM.Properties.AutoHeight = false;
            txtArquivosIPM.Size = new global::System.Drawing.Size(533, 24);
            txtArquivosIPM.TabIndex = 91;
            // 
            // TabTOM
            // 
            TabTOM.Controls.Add(lblTitTOM);
            TabTOM.Controls.Add(btnArquivosTOM);
            TabTOM.Controls.Add(txtArquivosTOM);
            TabTOM.Controls.Add(groupControl2);
            TabTOM.Name = "TabTOM";
            TabTOM.Size = new global::System.Drawing.Size(776, 90);
            TabTOM.Text = "Atualizar TOM Cidades";
            // 
            // lblTitTOM
            // 
            lblTitTOM.Appearance.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Far;
            lblTitTOM.Location = new global::System.Drawing.Point(11, 63);
            lblTitTOM.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            lblTitTOM.Name = "lblTitTOM";
            lblTitTOM.Size = new global::System.Drawing.Size(61, 13);
            lblTitTOM.TabIndex = 97;
            lblTitTOM.Text = "Insira o Link:";
            // 
            // btnArquivosTOM
            // 
            btnArquivosTOM.Appearance.Font = new global::System.Drawing.Font("Tahoma", 8.25F, global::System.Drawing.FontStyle.Bold);
            btnArquivosTOM.Appearance.Options.UseFont = true;
            btnArquivosTOM.Image = (global::System.Drawing.Image)resources.GetObject("btnArquivosTOM.Image");
            btnArquivosTOM.Location = new global::System.Drawing.Point(587, 58);
            btnArquivosTOM.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            btnArquivosTOM.Name = "btnArquivosTOM";
            btnArquivosTOM.Size = new global::System.Drawing.Size(24, 24);
            btnArquivosTOM.TabIndex = 96;
            btnArquivosTOM.Text = "…";
            btnArquivosTOM.Visible = false;
            btnArquivosTOM.Click += new global::System.EventHandler(btnArquivo_Click);
            // 
            // txtArquivosTOM
            // 
            txtArquivosTOM.AllowDrop = true;
            txtArquivosTOM.Enabled = false;
            txtArquivosTOM.Location = new global::System.Drawing.Point(78, 58);
            txtArquivosTOM.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            txtArquivosTOM.Name = "txtArquivosTOM";
            txtArquivosTOM.Properties.AutoHeight = false;
            txtArquivosTOM.Size = new global::System.Drawing.Size(533, 24);
            txtArquivosTOM.TabIndex = 95;
            // 
            // groupControl2
            // 
            groupControl2.Controls.Add(gbTipoTOM);
            groupControl2.Location = new global::System.Drawing.Point(3, 2);
            groupControl2.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            groupControl2.Name = "groupControl2";
            groupControl2.Size = new global::System.Drawing.Size(435, 43);
            groupControl2.TabIndex = 93;
            groupControl2.Text = "Tipo de Importação:";
            // 
            // gbTipoTOM
            // 
            gbTipoTOM.Enabled = false;
            gbTipoTOM.Location = new global::System.Drawing.Point(4, 16);
            gbTipoTOM.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            gbTipoTOM.Name = "gbTipoTOM";
            gbTipoTOM.Properties.Appearance.BackColor = global::System.Drawing.Color.FromArgb(246, 246, 246);
            gbTipoTOM.Properties.Appearance.Font = new global::System.Drawing.Font("Tahoma", 9.75F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            gbTipoTOM.Properties.Appearance.Options.UseBackColor = true;
            gbTipoTOM.Properties.Appearance.Options.UseFont = true;
            gbTipoTOM.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            gbTipoTOM.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] { new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Link"), new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Arquivo") });
            gbTipoTOM.Properties.ItemsLayout = DevExpress.XtraEditors.RadioGroupItemsLayout.Column;
            gbTipoTOM.Size = new global::System.Drawing.Size(428, 23);
            gbTipoTOM.TabIndex = 4;
            gbTipoTOM.SelectedIndexChanged += new global::System.EventHandler(AlteraGrupo);
            // 
            // TabICMS
            // 
            TabICMS.Controls.Add(lblFTP_ICMS);
            TabICMS.Controls.Add(txtArquivosICMS);
            TabICMS.Controls.Add(cbnUF);
            TabICMS.Controls.Add(lblUF);
            TabICMS.Name = "TabICMS";
            TabICMS.Size = new global::System.Drawing.Size(776, 90);
            TabICMS.Text = "Códigos Apuração ICMS";
            // 
            // lblFTP_ICMS
            // 
            lblFTP_ICMS.Appearance.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Far;
            lblFTP_ICMS.Location = new global::System.Drawing.Point(11, 56);
            lblFTP_ICMS.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            lblFTP_ICMS.Name = "lblFTP_ICMS";
            lblFTP_ICMS.Size = new global::System.Drawing.Size(38, 13);
            lblFTP_ICMS.TabIndex = 101;
            lblFTP_ICMS.Text = "Origem:";
            // 
            // txtArquivosICMS
            // 
            txtArquivosICMS.AllowDrop = true;
            txtArquivosICMS.Enabled = false;
            txtArquivosICMS.Location = new global::System.Drawing.Point(55, 51);
            txtArquivosICMS.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            txtArquivosICMS.Name = "txtArquivosICMS";
            txtArquivosICMS.Properties.AutoHeight = false;
            txtArquivosICMS.Size = new global::System.Drawing.Size(533, 24);
            txtArquivosICMS.TabIndex = 100;
            // 
            // cbnUF
            // 
            cbnUF.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbnUF.FormattingEnabled = true;
            cbnUF.Items.AddRange(new object[] { "AC", "AL", "AM", "AP", "BA", "CE", "DF", "ES", "GO", "MA", "MG", "MS", "MT", "PA", "PB", "PE", "PI", "PR", "RJ", "RN", "RO", "RR", "RS", "SC", "SE", "SP", "TO" });
            cbnUF.Location = new global::System.Drawing.Point(55, 14);
            cbnUF.Name = "cbnUF";
            cbnUF.Size = new global::System.Drawing.Size(61, 21);
            cbnUF.TabIndex = 99;
            cbnUF.SelectedValueChanged += new global::System.EventHandler(cbnUF_SelectedValueChanged);
            // 
            // lblUF
            // 
            lblUF.Appearance.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Far;
            lblUF.Location = new global::System.Drawing.Point(32, 17);
            lblUF.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            lblUF.Name = "lblUF";
            lblUF.Size = new global::System.Drawing.Size(17, 13);
            lblUF.TabIndex = 98;
            lblUF.Text = "UF:";
            // 
            // defaultLookAndFeel1
            // 
            defaultLookAndFeel1.LookAndFeel.SkinName = "cesskin1";
            // 
            // lblConexao
            // 
            lblConexao.Appearance.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Far;
            lblConexao.Location = new global::System.Drawing.Point(44, 173);
            lblConexao.Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            lblConexao.Name = "lblConexao";
            lblConexao.Size = new global::System.Drawing.Size(96, 13);
            lblConexao.TabIndex = 92;
            lblConexao.Text = "Servidor: ? Banco: ?";
            // 
            // frmAtualizadorFiscal
            // 
            AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new global::System.Drawing.Size(778, 197);
            Controls.Add(lblConexao);
            Controls.Add(TabControl);
            Controls.Add(Panel2);
            Controls.Add(simpleButton1);
            Controls.Add(btnImportarNCM);
            Controls.Add(btnEditar);
            Controls.Add(btnCancelar);
            FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = (global::System.Drawing.Icon)resources.GetObject("$this.Icon");
            Margin = new global::System.Windows.Forms.Padding(3, 2, 3, 2);
            MaximizeBox = false;
            Name = "frmAtualizadorFiscal";
            StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = ":: melvelin";
            ((global::System.ComponentModel.ISupportInitialize)Panel2).EndInit();
            Panel2.ResumeLayout(false);
            Panel2.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)PictureBox1).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)TabControl).EndInit();
            TabControl.ResumeLayout(false);
            TabNCM.ResumeLayout(false);
            TabNCM.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)gcNCM).EndInit();
            gcNCM.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)gbTipoNCM.Properties).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)txtArquivoNCM.Properties).EndInit();
            TabCEST.ResumeLayout(false);
            TabCEST.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)txtArquivoCEST.Properties).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)gcCEST).EndInit();
            gcCEST.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)gbTipoCEST.Properties).EndInit();
            TabIBPT.ResumeLayout(false);
            TabIBPT.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)txtArquivoIBPT.Properties).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)gcIBPT).EndInit();
            gcIBPT.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)gbTipoIBPT.Properties).EndInit();
            TabNaturezas.ResumeLayout(false);
            TabNaturezas.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)gcNaturezas).EndInit();
            gcNaturezas.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)gbTipoNaturezas.Properties).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)txtArquivoNaturezas.Properties).EndInit();
            TabIPM.ResumeLayout(false);
            TabIPM.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)groupControl1).EndInit();
            groupControl1.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)gbTipoIPM.Properties).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)txtArquivosIPM.Properties).EndInit();
            TabTOM.ResumeLayout(false);
            TabTOM.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)txtArquivosTOM.Properties).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)groupControl2).EndInit();
            groupControl2.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)gbTipoTOM.Properties).EndInit();
            TabICMS.ResumeLayout(false);
            TabICMS.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)txtArquivosICMS.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        internal DevExpress.XtraEditors.SimpleButton simpleButton1;
        internal DevExpress.XtraEditors.SimpleButton btnImportarNCM;
        internal DevExpress.XtraEditors.SimpleButton btnEditar;
        internal DevExpress.XtraEditors.SimpleButton btnCancelar;
        public DevExpress.XtraEditors.PanelControl Panel2;
        internal DevExpress.XtraEditors.LabelControl lblTitulo;
        protected global::System.Windows.Forms.PictureBox PictureBox1;
        private DevExpress.XtraTab.XtraTabControl TabControl;
        private DevExpress.XtraTab.XtraTabPage TabNCM;
        private DevExpress.XtraEditors.GroupControl gcNCM;
        internal DevExpress.XtraEditors.RadioGroup gbTipoNCM;
        private DevExpress.XtraEditors.SimpleButton btnArquivoNCM;
        private DevExpress.XtraEditors.LabelControl lblTitNCM;
        private DevExpress.XtraTab.XtraTabPage TabCEST;
        private DevExpress.XtraEditors.SimpleButton btnArquivoCEST;
        private DevExpress.XtraEditors.LabelControl lblTitCEST;
        private DevExpress.XtraEditors.TextEdit txtArquivoCEST;
        private DevExpress.XtraEditors.GroupControl gcCEST;
        internal DevExpress.XtraEditors.RadioGroup gbTipoCEST;
        private DevExpress.XtraTab.XtraTabPage TabIBPT;
        private DevExpress.XtraEditors.SimpleButton btnArquivoIBPT;
        private DevExpress.XtraEditors.LabelControl lblTitIBPT;
        private DevExpress.XtraEditors.TextEdit txtArquivoIBPT;
        private DevExpress.XtraEditors.GroupControl gcIBPT;
        internal DevExpress.XtraEditors.RadioGroup gbTipoIBPT;
        private DevExpress.XtraEditors.TextEdit txtArquivoNCM;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
        private DevExpress.XtraTab.XtraTabPage TabNaturezas;
        private DevExpress.XtraEditors.GroupControl gcNaturezas;
        internal DevExpress.XtraEditors.RadioGroup gbTipoNaturezas;
        private DevExpress.XtraEditors.SimpleButton btnArquivoNaturezas;
        private DevExpress.XtraEditors.LabelControl lblTitNaturezas;
        private DevExpress.XtraEditors.TextEdit txtArquivoNaturezas;
        private DevExpress.XtraTab.XtraTabPage TabIPM;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        internal DevExpress.XtraEditors.RadioGroup gbTipoIPM;
        private DevExpress.XtraEditors.SimpleButton btnArquivosIPM;
        private DevExpress.XtraEditors.LabelControl lblTitIPM;
        private DevExpress.XtraEditors.TextEdit txtArquivosIPM;
        private DevExpress.XtraTab.XtraTabPage TabTOM;
        private DevExpress.XtraEditors.SimpleButton btnArquivosTOM;
        private DevExpress.XtraEditors.TextEdit txtArquivosTOM;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        internal DevExpress.XtraEditors.RadioGroup gbTipoTOM;
        private DevExpress.XtraEditors.LabelControl lblTitTOM;
        private DevExpress.XtraTab.XtraTabPage TabICMS;
        private DevExpress.XtraEditors.LabelControl lblUF;
        private global::System.Windows.Forms.ComboBox cbnUF;
        private DevExpress.XtraEditors.LabelControl lblFTP_ICMS;
        private DevExpress.XtraEditors.TextEdit txtArquivosICMS;
        private DevExpress.XtraEditors.LabelControl lblConexao;
    }
}
