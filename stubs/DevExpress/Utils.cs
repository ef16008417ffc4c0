// Substituto do DevExpress (stand-in), sobre o Windows Forms: aparência, alinhamento e o
// LookAndFeel, só com os membros que o Atualizador Fiscal usa.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }

    public enum DefaultBoolean { True, False, Default }

    /// <summary>Aparência de um controle: fonte e cor de fundo vão direto para o controle.</summary>
    public class AppearanceObject
    {
        private readonly Control dono;

        public AppearanceObject(Control dono)
        {
            this.dono = dono;
            TextOptions = new TextOptions(dono);
        }

        public Font Font
        {
            get { return dono.Font; }
            set { dono.Font = value; }
        }

        public Color BackColor
        {
            get { return dono.BackColor; }
            set { dono.BackColor = value; }
        }

        public AppearanceOptions Options { get; } = new AppearanceOptions();

        public TextOptions TextOptions { get; }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseBackColor { get; set; }
    }

    public class TextOptions
    {
        private readonly Control dono;
        private HorzAlignment alinhamento;

        public TextOptions(Control dono)
        {
            this.dono = dono;
        }

        /// <summary>Num rótulo, alinha o texto à esquerda (Near), ao centro ou à direita (Far).</summary>
        public HorzAlignment HAlignment
        {
            get { return alinhamento; }
            set
            {
                alinhamento = value;
                if (dono is Label)
                    ((Label)dono).TextAlign = value == HorzAlignment.Far ? ContentAlignment.TopRight : value == HorzAlignment.Center ? ContentAlignment.TopCenter : ContentAlignment.TopLeft;
            }
        }
    }
}

namespace DevExpress.Utils.Menu
{
    /// <summary>Só para que o namespace exista (frmEditarNCMs o importa).</summary>
    internal static class Marcador { }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>O tema não existe aqui: o nome é só guardado.</summary>
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel() { }

        public DefaultLookAndFeel(IContainer container)
        {
            container.Add(this);
        }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
    }
}
