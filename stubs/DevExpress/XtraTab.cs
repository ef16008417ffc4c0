// Substituto do DevExpress (stand-in), sobre o Windows Forms: as abas (TabControl).
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage { }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        public TabPage SelectedTabPage
        {
            get { return SelectedTab; }
            set { SelectedTab = value; }
        }

        public int SelectedTabPageIndex
        {
            get { return SelectedIndex; }
        }

        public event TabPageChangedEventHandler SelectedPageChanged;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            // The arguments carry no pages here, unlike DevExpress, whose TabPageChangedEventArgs
            // gives the previous and new Page.
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs());
        }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class TabPageChangedEventArgs : EventArgs { }
}
