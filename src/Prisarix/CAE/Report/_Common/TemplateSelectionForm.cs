/*
 * Dialog that shows template file names as a flat tree and lets the user pick one. SetData refills
 * the tree with one root item per name, all using the image for the given file type, and selects
 * the first. A selection change enables the choose button. Choosing or double-clicking closes the
 * dialog with OK, after which SelectedFileName returns the chosen name.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;

using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Studio.Kit;
using Images = Prisarix.CAE.Images;

#nullable enable

namespace Prisarix.CAE.Report._Common;

internal sealed partial class TemplateSelectionForm : Form
{
    private FileWrp? _selectedItem;

    public TemplateSelectionForm() => InitializeComponent();

    public void SetData(List<string> files, ReportDocument.FileTypeEnum fileType)
    {
        _treeControl.ClearTree();
        files.ForEach((@file) =>
        {
            var itemReport = new FileWrp(@file, fileType);
            _treeControl.AddRoot(itemReport);
        });

        // An empty list leaves nothing selected, so the choose button stays disabled.
        if (_treeControl.RootList.Count != 0)
        {
            _treeControl.SelectedItem = _treeControl.RootList[0];
        }
    }

    private void _treeControl_SelectedItemChanged(object sender, EventArgs e)
    {
        _selectedItem = _treeControl.SelectedItem as FileWrp;
        // The button is only ever enabled here; nothing in this file disables it again.
        if (_selectedItem != null)
        {
            _chooseBtn.Enabled = true;
        }
    }

    /// <summary>
    /// Returns the item's Text, which is the file name passed to SetData.
    /// </summary>
    public string? SelectedFileName => _selectedItem?.Text;

    private void _chooseBtn_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.OK;
        Close();
    }

    private void _cancelBtn_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    private void _treeControl_DblClick(object sender, EventArgs e)
    {
        // Double-clicks with no file item selected are ignored and the dialog stays open.
        if (_treeControl.SelectedItem is not FileWrp selectedItem)
        {
            return;
        }

        _selectedItem = selectedItem;
        DialogResult = DialogResult.OK;
        Close();
    }

    private sealed class FileWrp : ItemCompositeSingleImage
    {
        public FileWrp(string fileName, ReportDocument.FileTypeEnum fileType)
        {
            Text = fileName;
            // DWG gets the report group image, and every other file type gets the Excel icon.
            Image = fileType == ReportDocument.FileTypeEnum.DWG ? CAE.Images.ReportGroup : CAE.Images.ExcelFile16x16;
        }
    }
}
