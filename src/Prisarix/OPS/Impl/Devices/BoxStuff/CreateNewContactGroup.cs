/*
 * Dialog that lets the user tick free contact numbers on side A and side B of a bus box. Each side
 * gets one tree of checkable items. InitTries fills both trees once from the box when the dialog
 * is built. The Select and Cancel buttons only set DialogResult and close the form. The caller
 * then reads GetSelectedContacts, which turns the ticked numbers of each side into at most one new
 * contact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;

using Studio.Kit.FormsToWpf;

using TreeItem = Prisarix.Studio.Tree.Item;

namespace Prisarix.OPS.Impl.Devices.BoxStuff;

internal class CreateNewContactGroup : Form
{
    /// <summary>
    /// Source of the contact pair count and of the existing contact groups. It stays null when the
    /// parameterless constructor is used, and in that case InitTries is never called.
    /// </summary>
    private readonly IOpsBusBox _busBox;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button _chooseBtn;
    private SaveFormPosition _saveFormPosition;
    private System.Windows.Forms.Button _cancelBtn;
    private TreeControl _atreeControl;
    private System.Windows.Forms.SplitContainer splitContainer1;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.GroupBox groupBox2;
    private TreeControl _btreeControl;

    public int SelectedCable { get; } = -1;

    /// <summary>
    /// Builds only the layout, so both trees stay empty and GetSelectedContacts returns an empty
    /// list.
    /// </summary>
    public CreateNewContactGroup()
    {
        InitializeComponent();
    }

    public CreateNewContactGroup(IOpsBusBox busBox)
    {
        _busBox = busBox;
        InitializeComponent();
        // Must follow InitializeComponent, because InitTries uses the tree controls that
        // InitializeComponent creates.
        InitTries();
    }

    /// <summary>
    /// Offers on each side the numbers 1..ContactPairCount that no existing group uses on that
    /// side. For example, with a count of 4 and one group holding a side A contact with numbers 2
    /// and 3, tree A shows 1 and 4, while tree B shows 1 to 4.
    /// </summary>
    private void InitTries()
    {
        _atreeControl.ClearTree();
        _btreeControl.ClearTree();

        List<int> aContact = new();
        List<int> bContact = new();

        for (int i = 0; i < _busBox.Db.ContactPairCount; i++)
        {
            aContact.Add(i + 1);
            bContact.Add(i + 1);
        }

        foreach (OpsBoxContactGroup group in _busBox.GetChildren<OpsBoxContactGroup>())
        {
            foreach (IOpsBoxContact contact in group.GetContacts())
            {
                foreach (int num in contact.GetContacts())
                {
                    // Any contact whose side is not A is treated as side B.
                    var list = contact.ContactSide == OpsBoxLinkContactSide.A ? aContact : bContact;

                    // A number used by several groups, or lying outside 1..count, is removed at
                    // most once or simply ignored.
                    if (list.Contains(num))
                    {
                        list.Remove(num);
                    }
                }
            }
        }

        foreach (int num in aContact)
        {
            var contactItem = new ContactItem(num);
            _atreeControl.AddRoot(contactItem);
        }

        foreach (int num in bContact)
        {
            var contactItem = new ContactItem(num);
            _btreeControl.AddRoot(contactItem);
        }
    }

    private void _cancelBtn_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    private void _chooseBtn_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.OK;
        Close();
    }

    public OpsBoxLinkContactSide SelectedSide { get; set; }

    /// <summary>
    /// Returns zero, one or two contacts, with side A first. Each contact's side is set on the same
    /// object after it is added to the list.
    /// </summary>
    public List<IOpsBoxContact> GetSelectedContacts()
    {
        List<IOpsBoxContact> contacts = new();

        IOpsBoxContact? side = CreateSideContacts(_atreeControl.RootList);

        if (side != null)
        {
            contacts.Add(side);
            side.ContactSide = OpsBoxLinkContactSide.A;
        }

        var contactsB = CreateSideContacts(_btreeControl.RootList);

        if (contactsB != null)
        {
            contacts.Add(contactsB);
            contactsB.ContactSide = OpsBoxLinkContactSide.B;
        }

        return contacts;
    }

    /// <summary>
    /// Reads only root items and counts an item only when IsChecked is exactly true, so a null
    /// state counts as unticked.
    /// </summary>
    private IOpsBoxContact? CreateSideContacts(IEnumerable<Prisarix.Studio.Tree.IItem> rootList)
    {
        var contactList = new List<int>();

        foreach (Prisarix.Studio.Tree.IItem item in rootList)
        {
            if (item is ContactItem contactItem)
            {
                if (contactItem.IsChecked == true)
                {
                    contactList.Add(contactItem.Contact);
                }
            }
        }

        // Returns null when nothing is ticked, so GetSelectedContacts adds no contact for that
        // side.
        if (contactList.Any())
        {
            var aContact = new OpsBoxContact();
            aContact.Contacts.AddRange(contactList);
            return aContact;
        }

        return null;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        _chooseBtn = new System.Windows.Forms.Button();
        _saveFormPosition = new SaveFormPosition(components);
        _cancelBtn = new System.Windows.Forms.Button();
        _atreeControl = new TreeControl();
        splitContainer1 = new System.Windows.Forms.SplitContainer();
        _btreeControl = new TreeControl();
        groupBox1 = new System.Windows.Forms.GroupBox();
        groupBox2 = new System.Windows.Forms.GroupBox();
        splitContainer1.Panel1.SuspendLayout();
        splitContainer1.Panel2.SuspendLayout();
        splitContainer1.SuspendLayout();
        groupBox1.SuspendLayout();
        groupBox2.SuspendLayout();
        SuspendLayout();
        // 
        // _chooseBtn
        // 
        _chooseBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        _chooseBtn.Location = new System.Drawing.Point(176, 304);
        _chooseBtn.Name = "_chooseBtn";
        _chooseBtn.Size = new System.Drawing.Size(75, 23);
        _chooseBtn.TabIndex = 10;
        _chooseBtn.Text = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Select);
        _chooseBtn.UseVisualStyleBackColor = true;
        _chooseBtn.Click += _chooseBtn_Click;
        // 
        // _saveFormPosition
        // 
        _saveFormPosition.OwnerForm = this;
        // 
        // _cancelBtn
        // 
        _cancelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        _cancelBtn.Location = new System.Drawing.Point(257, 304);
        _cancelBtn.Name = "_cancelBtn";
        _cancelBtn.Size = new System.Drawing.Size(75, 23);
        _cancelBtn.TabIndex = 9;
        _cancelBtn.Text = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Cancel);
        _cancelBtn.UseVisualStyleBackColor = true;
        _cancelBtn.Click += _cancelBtn_Click;
        // 
        // _atreeControl
        // 
        _atreeControl.Dock = DockStyle.Fill;
        _atreeControl.EditTextOnF2 = false;
        _atreeControl.Location = new System.Drawing.Point(3, 16);
        _atreeControl.Name = "_atreeControl";
        _atreeControl.PropertyGrid = null;
        _atreeControl.SelectionMode = SelectionModeEnum.Single;
        _atreeControl.ShowColapseChildrenButton = false;
        _atreeControl.ShowImages = true;
        _atreeControl.ShowItemImage = false;
        _atreeControl.ShowNodeToolTips = true;
        _atreeControl.Size = new System.Drawing.Size(154, 277);
        _atreeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.None;
        _atreeControl.SortTable = null;
        _atreeControl.TabIndex = 8;
        _atreeControl.CheckBoxes = true;
        // 
        // splitContainer1
        // 
        splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        splitContainer1.Location = new System.Drawing.Point(0, 2);
        splitContainer1.Name = "splitContainer1";
        splitContainer1.Panel1.Controls.Add(groupBox1);
        splitContainer1.Panel2.Controls.Add(groupBox2);
        splitContainer1.Size = new System.Drawing.Size(332, 296);
        splitContainer1.SplitterDistance = 160;
        splitContainer1.TabIndex = 18;
        // 
        // _btreeControl
        // 
        _btreeControl.Dock = DockStyle.Fill;
        _btreeControl.EditTextOnF2 = false;
        _btreeControl.Location = new System.Drawing.Point(3, 16);
        _btreeControl.Name = "_btreeControl";
        _btreeControl.PropertyGrid = null;
        _btreeControl.SelectionMode = SelectionModeEnum.Single;
        _btreeControl.ShowColapseChildrenButton = false;
        _btreeControl.ShowImages = true;
        _btreeControl.ShowItemImage = false;
        _btreeControl.ShowNodeToolTips = true;
        _btreeControl.Size = new System.Drawing.Size(162, 277);
        _btreeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.None;
        _btreeControl.SortTable = null;
        _btreeControl.TabIndex = 10;
        _btreeControl.CheckBoxes = true;
        // 
        // groupBox1
        // 
        groupBox1.Controls.Add(_atreeControl);
        groupBox1.Dock = DockStyle.Fill;
        groupBox1.Location = new System.Drawing.Point(0, 0);
        groupBox1.Name = "groupBox1";
        groupBox1.Size = new System.Drawing.Size(160, 296);
        groupBox1.TabIndex = 9;
        groupBox1.TabStop = false;
        groupBox1.Text = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.SideA);
        // 
        // groupBox2
        // 
        groupBox2.Controls.Add(_btreeControl);
        groupBox2.Dock = DockStyle.Fill;
        groupBox2.Location = new System.Drawing.Point(0, 0);
        groupBox2.Name = "groupBox2";
        groupBox2.Size = new System.Drawing.Size(168, 296);
        groupBox2.TabIndex = 11;
        groupBox2.TabStop = false;
        groupBox2.Text = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.SideB);
        // 
        // CreateNewContactGroup
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(333, 333);
        Controls.Add(splitContainer1);
        Controls.Add(_chooseBtn);
        Controls.Add(_cancelBtn);
        MinimizeBox = false;
        MinimumSize = new System.Drawing.Size(323, 332);
        Name = "CreateNewContactGroup";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.CreateContactGroup);
        splitContainer1.Panel1.ResumeLayout(false);
        splitContainer1.Panel2.ResumeLayout(false);
        splitContainer1.ResumeLayout(false);
        groupBox1.ResumeLayout(false);
        groupBox2.ResumeLayout(false);
        ResumeLayout(false);
    }

    /// <summary>
    /// Tree row that shows its number through the localized contacts format and keeps that number
    /// for GetSelectedContacts.
    /// </summary>
    private class ContactItem : Studio.Tree.ItemComposite
    {
        public ContactItem(int contact)
        {
            Text = string.Format(LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsContactsFormat), contact);
            Contact = contact;
        }

        public override bool IsCheckable => true;

        public int Contact { get; }

        public override IEnumerable<Enum> Images => new List<Enum>
        {
            OpsImages.OpsImages.StubImage
        };
    }
}
