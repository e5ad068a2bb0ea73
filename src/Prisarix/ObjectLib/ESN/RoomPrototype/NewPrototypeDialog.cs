/*
 * Modal dialog that asks for a new prototype file name. Each edit of the text box is copied into
 * FileName, and the create button is enabled only for a non-empty name that passes the
 * invalid-file-name check; otherwise an error is shown next to the box. Create closes with OK, and
 * the cancel button's DialogResult closes with Cancel.
 */
using System;
using System.Windows.Forms;
using Prisarix.CAE.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Utils;
using Prisarix.Utils.IO;

namespace Prisarix.ObjectLib.ESN.RoomPrototype;

internal class NewPrototypeDialog : Form
{
    private System.ComponentModel.IContainer components;
    private Button _createBtn;
    private Button _cancelBtn;
    private TextBox _fileNameTxt;
    private GroupBox groupBox1;
    private ErrorProvider _errorProvider;

    public NewPrototypeDialog()
    {
        InitializeComponent();
    }

    private void _fileNameTxt_TextChanged(object sender, EventArgs e)
    {
        // Copied before validation, so FileName can hold an empty or invalid value; the caller
        // checks DialogResult and emptiness itself.
        FileName = _fileNameTxt.Text;

        if (string.IsNullOrEmpty(FileName))
        {
            _createBtn.Enabled = false;
            return;
        }

        if (IO.IsInvalidFileName(_fileNameTxt.Text))
        {
            _errorProvider.SetError(_fileNameTxt, IOErrorMessages.InvalidFileNameErrorMessage);
            _createBtn.Enabled = false;
            return;
        }

        // Passing null clears any error set by an earlier invalid name.
        _errorProvider.SetError(_fileNameTxt, null);
        _createBtn.Enabled = true;
    }

    public string FileName { get; set; }

    private void _createBtn_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.OK;
        Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        _createBtn = new Button();
        _cancelBtn = new Button();
        _fileNameTxt = new TextBox();
        groupBox1 = new GroupBox();
        _errorProvider = new ErrorProvider(components);
        groupBox1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)_errorProvider).BeginInit();
        SuspendLayout();
        //
        // _createBtn
        //
        _createBtn.Enabled = false;
        _createBtn.Location = new System.Drawing.Point(144, 45);
        _createBtn.Name = "_createBtn";
        _createBtn.Size = new System.Drawing.Size(75, 23);
        _createBtn.TabIndex = 0;
        _createBtn.Text = CaeProjectLocalizationDictionary.OkText.GetLocalizedString();
        _createBtn.UseVisualStyleBackColor = true;
        _createBtn.Click += _createBtn_Click;
        //
        // _cancelBtn
        //
        _cancelBtn.DialogResult = DialogResult.Cancel;
        _cancelBtn.Location = new System.Drawing.Point(225, 45);
        _cancelBtn.Name = "_cancelBtn";
        _cancelBtn.Size = new System.Drawing.Size(75, 23);
        _cancelBtn.TabIndex = 1;
        _cancelBtn.Text = WireCommonLocalizationDictionary.Cancel.GetLocalizedString();
        _cancelBtn.UseVisualStyleBackColor = true;
        //
        // _fileNameTxt
        //
        _fileNameTxt.Location = new System.Drawing.Point(6, 19);
        _fileNameTxt.Name = "_fileNameTxt";
        _fileNameTxt.Size = new System.Drawing.Size(294, 20);
        _fileNameTxt.TabIndex = 2;
        _fileNameTxt.TextChanged += _fileNameTxt_TextChanged;
        //
        // groupBox1
        //
        groupBox1.Controls.Add(_fileNameTxt);
        groupBox1.Controls.Add(_cancelBtn);
        groupBox1.Controls.Add(_createBtn);
        groupBox1.Location = new System.Drawing.Point(2, 3);
        groupBox1.Name = "groupBox1";
        groupBox1.Size = new System.Drawing.Size(317, 74);
        groupBox1.TabIndex = 3;
        groupBox1.TabStop = false;
        groupBox1.Text = WireCommonLocalizationDictionary.FileName.GetLocalizedString();
        //
        // _errorProvider
        //
        _errorProvider.ContainerControl = this;
        //
        // NewPrototypeDialog
        //
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(322, 82);
        ControlBox = false;
        Controls.Add(groupBox1);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximumSize = new System.Drawing.Size(328, 114);
        MinimizeBox = false;
        MinimumSize = new System.Drawing.Size(328, 114);
        Name = "NewPrototypeDialog";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = WireCommonLocalizationDictionary.NewRoomPrototype.GetLocalizedString();
        groupBox1.ResumeLayout(false);
        groupBox1.PerformLayout();
        _errorProvider = new System.Windows.Forms.ErrorProvider(components);
        ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)_errorProvider).EndInit();
    }


    #endregion
}
