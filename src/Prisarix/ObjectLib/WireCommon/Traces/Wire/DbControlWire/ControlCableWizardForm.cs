namespace Prisarix.ObjectLib.WireCommon.Traces.Wire.DbControlWire
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Prisarix.Acad;
    using Prisarix.CAE.Localization;
    using Prisarix.ObjectLib.WireCommon.Db.Localization;
    using Prisarix.Platform.Localization;
    using Prisarix.Studio.Tree;

    /// <summary>
    /// Control cable wizard: shows the master object and the structure below it, and tells the
    /// control cable master what the user chose: pick another master, add a connection from the
    /// selected port, or close. Closing the window any other way means <see cref="ScsControlCableMaster.WizardAction.Close"/>.
    /// </summary>
    internal sealed class ControlCableWizardForm : Form
    {
        private readonly Label _masterLabel;
        private readonly TreeView _portsTree;
        private readonly Button _addButton;
        private Predicate<IItem>? _filter;

        public ControlCableWizardForm(ScsControlCableMaster master)
        {
            if (master == null)
                throw new ArgumentNullException(nameof(master));

            Text = WireCommonLocalizationDictionary.ControlCable.GetLocalizedString();
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimumSize = new Size(280, 260);
            Size = new Size(340, 420);

            _masterLabel = new Label { Dock = DockStyle.Top, AutoEllipsis = true, Height = 24, TextAlign = ContentAlignment.MiddleLeft };

            _portsTree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
            _portsTree.AfterSelect += (_, _) => _addButton!.Enabled = PortObject != null;

            var selectButton = new Button
            {
                Text = CaeProjectLocalizationDictionary.SelectObject.GetLocalizedString(),
                AutoSize = true
            };
            selectButton.Click += (_, _) => Finish(ScsControlCableMaster.WizardAction.SelectMaster);

            _addButton = new Button
            {
                Text = PlatformLocalizationDictionary.Add.GetLocalizedString(),
                AutoSize = true,
                Enabled = false
            };
            _addButton.Click += (_, _) =>
            {
                if (PortObject != null)
                    Finish(ScsControlCableMaster.WizardAction.AddConn);
            };

            var closeButton = new Button
            {
                Text = PlatformLocalizationDictionary.Close.GetLocalizedString(),
                AutoSize = true
            };
            closeButton.Click += (_, _) => Finish(ScsControlCableMaster.WizardAction.Close);

            var buttons = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom,
                FlowDirection = FlowDirection.RightToLeft,
                AutoSize = true
            };
            buttons.Controls.Add(closeButton);
            buttons.Controls.Add(_addButton);
            buttons.Controls.Add(selectButton);

            Controls.Add(_portsTree);
            Controls.Add(_masterLabel);
            Controls.Add(buttons);
            CancelButton = closeButton;
        }

        /// <summary>
        /// What the user chose; <see cref="ScsControlCableMaster.WizardAction.Close"/> until a button
        /// says otherwise.
        /// </summary>
        public ScsControlCableMaster.WizardAction WizardAction { get; private set; } = ScsControlCableMaster.WizardAction.Close;

        /// <summary>
        /// The object selected in the tree, below the master; null when nothing or the master itself
        /// is selected.
        /// </summary>
        public IAcadObject? PortObject => _portsTree.SelectedNode?.Parent != null ? _portsTree.SelectedNode.Tag as IAcadObject : null;

        /// <summary>
        /// Filter of the structure tree: an object is shown only when the filter passes its tree
        /// item. Null shows every object.
        /// </summary>
        public void SetFilter(Predicate<IItem>? filter)
        {
            _filter = filter;
        }

        /// <summary>
        /// Shows <paramref name="masterObject"/> (null: none chosen yet) and the objects below it.
        /// </summary>
        public void SetData(IAcadObject? masterObject)
        {
            _portsTree.BeginUpdate();
            try
            {
                _portsTree.Nodes.Clear();
                if (masterObject == null)
                {
                    _masterLabel.Text = string.Empty;
                    return;
                }

                _masterLabel.Text = masterObject.TitleName;
                var root = new TreeNode(masterObject.TitleName) { Tag = masterObject };
                AddChildren(root, masterObject);
                _portsTree.Nodes.Add(root);
                root.Expand();
            }
            finally
            {
                _portsTree.EndUpdate();
            }
        }

        private void AddChildren(TreeNode node, IAcadObject owner)
        {
            foreach (var child in owner.GetChildren<IAcadObject>())
            {
                if (_filter != null && !_filter(new ItemContainer(child)))
                    continue;

                var childNode = new TreeNode(child.TitleName) { Tag = child };
                AddChildren(childNode, child);
                node.Nodes.Add(childNode);
            }
        }

        private void Finish(ScsControlCableMaster.WizardAction action)
        {
            WizardAction = action;
            DialogResult = DialogResult.OK;
        }
    }
}
