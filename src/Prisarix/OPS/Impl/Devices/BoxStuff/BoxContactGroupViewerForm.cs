/*
 * Shows the contact groups held by a bus box as a tree and lets the user pick one of them or
 * create a new one. The constructor that takes a box fills the tree through UpdateBox. Each
 * selection change sets SelectedContactGroup and enables Choose only for a contact-group node.
 * Choose closes the dialog with OK and Cancel closes it with Cancel, so the caller should read
 * SelectedContactGroup only after an OK result. The parameterless constructor builds the controls
 * only and leaves the box unset.
 */
using Studio.Kit.FormsToWpf;
using System.Windows.Forms;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Localization;

namespace Prisarix.OPS.Impl.Devices.BoxStuff
{
    using Acad;

    internal sealed partial class BoxContactGroupViewerForm : Form
    {
        #region Fields

        private readonly IOpsBusBox _busBox;

        #endregion

        #region Constructor

        public BoxContactGroupViewerForm()
        {
            InitializeComponent();
        }

        public BoxContactGroupViewerForm(IOpsBusBox busBox)
        {
            InitializeComponent();
            _busBox = busBox;
            UpdateBox();
        }

        /// <summary>
        /// Rebuilds the tree from scratch on each call, with one root per contact group that is a
        /// child of the box. The explicit cast requires the box to also be an IAcadObject.
        /// </summary>
        private void UpdateBox()
        {
            _treeControl.ClearTree();
            foreach (var contactGroup in ((IAcadObject)_busBox).GetChildren<OpsBoxContactGroup>())
                _treeControl.AddRoot(new ContactGroupItem(contactGroup));
            _treeControl.ExpandAll();
        }

        #endregion

        #region Properties

        public OpsBoxContactGroup SelectedContactGroup { get; private set; }

        #endregion

        #region Private methods

        private void _cancelBtn_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void _createContactGroup_Click(object sender, System.EventArgs e)
        {
            // The create form's result is discarded. The tree is rebuilt in either case so that a
            // new group appears, and Choose stays off until a later selection change enables it.
            _busBox.ShowCreateContactGroupForm(out _);
            _chooseBtn.Enabled = false;
            UpdateBox();
        }

        private void _chooseBtn_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _treeControl_SelectedItemChanged(object sender, System.EventArgs e)
        {
            // A null selection also fails the pattern, so clearing the selection disables Choose
            // and resets the property.
            if (_treeControl.SelectedItem is not ContactGroupItem selectedItem)
            {
                _chooseBtn.Enabled = false;
                SelectedContactGroup = null;
                return;
            }
            _chooseBtn.Enabled = true;
            SelectedContactGroup = selectedItem.Cg;
        }

        /// <summary>
        /// Tree node that wraps one contact group. It takes its text, image and category from the
        /// group, and Cg gives the selection handler the wrapped group.
        /// </summary>
        private sealed class ContactGroupItem : ItemComposite
        {
            public ContactGroupItem(OpsBoxContactGroup contactGroup)
            {
                Cg = contactGroup;
            }

            public override string Text => Cg.TitleName;

            public override System.Collections.Generic.IEnumerable<System.Enum> Images =>
                new System.Collections.Generic.List<System.Enum> { Cg.Image };

            public override string Category => Cg.Category;

            public OpsBoxContactGroup Cg { get; }
        }

        #endregion
    }
}
