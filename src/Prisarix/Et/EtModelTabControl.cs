/*
 * User control that hosts one tab page per visible IEtTab. When the user switches tabs, the
 * deselected tab's selection path is saved in _globIds and then applied to the newly selected tab,
 * so the selection carries over. AddTab passes the ShowObjectsOnPlan delegate and AcadNet to each
 * tab before it is shown.
 */
namespace Prisarix.Et {
    using System.Windows.Forms;
    using Prisarix.Acad;

    public partial class EtModelTabControl : UserControl {
        public IAcadNet AcadNet {
            get;
            set;
        }

        /// <summary>
        /// Written on Deselected and read on Selected. While it is still null, Selected skips
        /// restoring.
        /// </summary>
        private GlobalId[] _globIds;

        public EtModelTabControl() {
            this.InitializeComponent();
            this._tabControl.Selected += this._tabControl_Selected;
            this._tabControl.Deselected += this._tabControl_Deselected;
        }

        private void _tabControl_Deselected(object sender, TabControlEventArgs e) {
            // Reads the first control on the page. For pages built by AddTab, this is the tab's
            // own control.
            var tab = e.TabPage.Controls[0] as IEtTab;

            if (tab != null) {
                this._globIds = tab.GetSelectedPath();
            }
        }

        private void _tabControl_Selected(object sender, TabControlEventArgs e) {
            var tab = e.TabPage.Controls[0] as IEtTab;

            if ((tab != null) && (this._globIds != null)) {
                tab.SetSelectedItemByGlobalIds(this._globIds);
            }
        }

        /// <summary>
        /// The setter looks pages up by key, which matches because AddTab sets Name to Text. An
        /// unknown name is ignored. The getter reads SelectedTab.Text.
        /// </summary>
        public string SelectedTab {
            get {
                return this._tabControl.SelectedTab.Text;
            }

            set {
                if (this._tabControl.Controls[value] != null) {
                    this._tabControl.SelectTab(value);
                }
            }
        }

        public ShowObjectsOnPlanDelegate ShowObjectsOnPlan {
            get;
            set;
        }

        /// <summary>
        /// The delegate and net are copied at the time of the call, so set them before adding tabs.
        /// The controls of hidden tabs are disposed instead of being placed on a page.
        /// </summary>
        public void AddTab(IEtTab tab) {
            tab.ShowObjectsOnPlan = this.ShowObjectsOnPlan;
            tab.AcadNet = this.AcadNet;

            if (tab.IsVisible) {
                var page = new TabPage(tab.Text);
                tab.Control.Tag = tab;
                page.Controls.Add(tab.Control);
                page.Name = tab.Text;
                tab.Control.Dock = DockStyle.Fill;
                this._tabControl.TabPages.Add(page);
            } else {
                tab.Control.Dispose();
            }
        }

        internal void SetSelectedItemByGlobalIds(GlobalId[] selectedItemPath) {
            // Forwards the path to every IEtTab control on the current page, not only the first
            // one.
            foreach (Control tabPageControl in this._tabControl.SelectedTab.Controls) {
                var connObjectControl = tabPageControl as IEtTab;
                connObjectControl?.SetSelectedItemByGlobalIds(selectedItemPath);
            }
        }

        /// <summary>
        /// Returns an empty array when no page is selected, the page has no controls, or its first
        /// control is not an IEtTab.
        /// </summary>
        internal GlobalId[] GetSelectedPath() {
            TabPage tabPage = this._tabControl.SelectedTab;

            if ((tabPage != null) && (tabPage.Controls != null) && (tabPage.Controls.Count > 0)) {
                var tab = this._tabControl.SelectedTab.Controls[0] as IEtTab;

                if (tab != null) {
                    return tab.GetSelectedPath();
                }
            }

            return new GlobalId[0];
        }
    }
}
