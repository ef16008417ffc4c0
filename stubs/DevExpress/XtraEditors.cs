// Substituto do DevExpress (stand-in), sobre o Windows Forms: os editores que o Atualizador Fiscal usa,
// cada um um controle comum do Windows Forms.
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, MiddleCenter }

    public enum RadioGroupItemsLayout { Default, Column, Flow }

    public enum FindMode { Default, Always, FindClick }

    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            Appearance = new AppearanceObject(this);
            TextImageRelation = TextImageRelation.ImageBeforeText;
        }

        public AppearanceObject Appearance { get; }

        /// <summary>MiddleCenter: só a imagem, no centro.</summary>
        public ImageLocation ImageLocation
        {
            get { return TextImageRelation == TextImageRelation.Overlay ? ImageLocation.MiddleCenter : ImageLocation.Default; }
            set { TextImageRelation = value == ImageLocation.MiddleCenter ? TextImageRelation.Overlay : TextImageRelation.ImageBeforeText; }
        }
    }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
            Appearance = new AppearanceObject(this);
        }

        public AppearanceObject Appearance { get; }
    }

    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit(this);
        }

        public RepositoryItemTextEdit Properties { get; }
    }

    public class RepositoryItemTextEdit : ISupportInitialize
    {
        private readonly TextBox dono;

        public RepositoryItemTextEdit(TextBox dono)
        {
            this.dono = dono;
        }

        /// <summary>false: a altura é a do Size dado, não a da fonte.</summary>
        public bool AutoHeight
        {
            get { return dono.AutoSize; }
            set { dono.AutoSize = value; }
        }

        public char PasswordChar
        {
            get { return dono.PasswordChar; }
            set { dono.PasswordChar = value; }
        }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl()
        {
            Appearance = new AppearanceObject(this);
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        public AppearanceObject Appearance { get; }

        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; }
            set { base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        public void BeginInit() { }

        public void EndInit() { }
    }

    /// <summary>Moldura com o título em Text.</summary>
    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit() { }

        public void EndInit() { }
    }

    /// <summary>
    /// Um botão de opção por item, lado a lado. SelectedIndex é -1 enquanto nenhum foi escolhido;
    /// SelectedIndexChanged avisa cada escolha.
    /// </summary>
    public class RadioGroup : Panel
    {
        private int selecionado = -1;

        public RadioGroup()
        {
            Properties = new RepositoryItemRadioGroup(this);
        }

        public RepositoryItemRadioGroup Properties { get; }

        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Here SelectedIndex can only be read, and it changes only when the user checks a button,
        /// whereas the DevExpress RadioGroup also lets code set it.
        /// </summary>
        public int SelectedIndex
        {
            get { return selecionado; }
        }

        private void Seleciona(int indice)
        {
            if (indice == selecionado)
                return;
            selecionado = indice;
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void CriaBotoes()
        {
            Controls.Clear();
            foreach (RadioGroupItem item in Properties.Items)
            {
                RadioButton botao = new RadioButton { Text = item.Description };
                botao.CheckedChanged += (s, e) =>
                {
                    if (botao.Checked)
                        Seleciona(Controls.IndexOf(botao));
                };
                Controls.Add(botao);
            }
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            for (int i = 0; i < Controls.Count; i++)
                Controls[i].SetBounds(i * Width / Controls.Count, 0, Width / Controls.Count, Height);
        }
    }

    public class RepositoryItemRadioGroup : ISupportInitialize
    {
        private readonly RadioGroup dono;

        public RepositoryItemRadioGroup(RadioGroup dono)
        {
            this.dono = dono;
            Appearance = new AppearanceObject(dono);
            Items = new RadioGroupItemCollection(dono);
        }

        public AppearanceObject Appearance { get; }

        /// <summary>
        /// This BorderStyle is only stored and does not change how the group is drawn, unlike
        /// DevExpress, where it sets the editor's border.
        /// </summary>
        public BorderStyles BorderStyle { get; set; }

        public RadioGroupItemCollection Items { get; }

        /// <summary>Os itens ficam sempre lado a lado, em colunas.</summary>
        public RadioGroupItemsLayout ItemsLayout { get; set; }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class RadioGroupItemCollection : List<RadioGroupItem>
    {
        private readonly RadioGroup dono;

        public RadioGroupItemCollection(RadioGroup dono)
        {
            this.dono = dono;
        }

        public new void AddRange(IEnumerable<RadioGroupItem> itens)
        {
            base.AddRange(itens);
            dono.CriaBotoes();
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder }

    public class RadioGroupItem
    {
        public RadioGroupItem(object value, string description)
        {
            Value = value;
            Description = description;
        }

        public object Value { get; set; }

        public string Description { get; set; }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    /// <summary>Só para que o namespace exista (frmEditarNCMs o importa).</summary>
    internal static class Marcador { }
}

namespace DevExpress.XtraSplashScreen
{
    /// <summary>A janela de espera: pequena, com o título e a descrição, aberta até ser fechada.</summary>
    public class SplashScreenManager
    {
        private static Form espera;

        /// <summary>
        /// The wait form is a plain form shown on the calling thread, so it is not repainted while
        /// that thread is busy; DevExpress runs its wait form on a separate thread. Refresh paints
        /// it once before returning.
        /// </summary>
        public static void ShowDefaultWaitForm(string caption, string description)
        {
            CloseForm();
            espera = new Form
            {
                FormBorderStyle = FormBorderStyle.FixedToolWindow,
                ControlBox = false,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.CenterScreen,
                ClientSize = new Size(220, 56),
                TopMost = true,
                Text = caption
            };
            espera.Controls.Add(new Label { Text = caption, Font = new Font(espera.Font, FontStyle.Bold), Location = new Point(12, 8), AutoSize = true });
            espera.Controls.Add(new Label { Text = description, Location = new Point(12, 30), AutoSize = true });
            espera.Show();
            espera.Refresh();
        }

        public static void CloseDefaultWaitForm()
        {
            CloseForm();
        }

        public static void CloseForm()
        {
            if (espera == null)
                return;
            espera.Close();
            espera.Dispose();
            espera = null;
        }
    }
}
