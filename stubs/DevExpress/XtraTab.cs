// Stand-in for the commercial DevExpress tab control (not available here): only the members the
// configurator calls, handed on to Windows Forms' own TabControl and TabPage.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
        public string Tooltip
        {
            get { return ToolTipText; }
            set { ToolTipText = value; }
        }
    }

    public class TabPageChangedEventArgs : System.EventArgs
    {
        public XtraTabPage Page;

        public TabPageChangedEventArgs(XtraTabPage page)
        {
            Page = page;
        }
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class XtraTabControl : TabControl, System.ComponentModel.ISupportInitialize
    {
        private XtraTabPage hotTrackedPage = null;

        public event TabPageChangedEventHandler HotTrackedPageChanged;

        public string PaintStyleName { get; set; }

        public XtraTabPage SelectedTabPage
        {
            get { return (XtraTabPage)SelectedTab; }
            set { SelectedTab = value; }
        }

        public new XtraTabPageCollection TabPages
        {
            get { return new XtraTabPageCollection(this); }
        }

        public void BeginInit() { }

        public void EndInit() { }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            XtraTabPage page = null;
            for (int i = 0; i < TabCount; i++)
            {
                if (GetTabRect(i).Contains(e.Location)) page = (XtraTabPage)base.TabPages[i];
            }
            SetHotTrackedPage(page);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            SetHotTrackedPage(null);
        }

        private void SetHotTrackedPage(XtraTabPage page)
        {
            if (page == hotTrackedPage) return;
            hotTrackedPage = page;
            if (HotTrackedPageChanged != null) HotTrackedPageChanged(this, new TabPageChangedEventArgs(page));
        }
    }

    public class XtraTabPageCollection : System.Collections.IEnumerable
    {
        private XtraTabControl owner;

        public XtraTabPageCollection(XtraTabControl owner)
        {
            this.owner = owner;
        }

        public void AddRange(XtraTabPage[] pages)
        {
            ((TabControl)owner).TabPages.AddRange(pages);
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return ((TabControl)owner).TabPages.GetEnumerator();
        }
    }
}
