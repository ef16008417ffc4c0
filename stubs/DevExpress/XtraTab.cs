// Substituto do DevExpress (stand-in), sobre o Windows Forms: as abas (TabControl).
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage { }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private TabPage anterior;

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
            if (SelectedTab == anterior)
                return;
            TabPageChangedEventArgs args = new TabPageChangedEventArgs(anterior, SelectedTab);
            anterior = SelectedTab;
            SelectedPageChanged?.Invoke(this, args);
        }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(TabPage prevPage, TabPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }

        public TabPage PrevPage { get; }

        public TabPage Page { get; }
    }
}
