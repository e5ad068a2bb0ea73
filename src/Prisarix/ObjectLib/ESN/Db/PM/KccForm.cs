/*
 * Hosts a curve view (_kccComponent) and a file-picker button that share one KccParseData. SetData
 * pushes an already parsed result into both the data object and the view. KccSelect asks for a
 * file, parses it through KccData, and refreshes the view only when parsing succeeds.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.Db.PM;

public sealed partial class KccForm : Form
{
    /// <summary>
    /// Created once per form. SetData replaces only CurvePm, so KccFileName keeps whatever the last
    /// successful file selection set.
    /// </summary>
    public KccParseData KccData { get; } = new KccParseData();

    public KccForm()
    {
        InitializeComponent();
    }

    public void SetData(IKccResult data)
    {
        KccData.CurvePm = data;
        _kccComponent.SetData(data);
    }

    private void _closeBtn_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void _kccSelectBtn_Click(object sender, EventArgs e)
    {
        KccSelect();
    }

    public bool KccSelect()
    {
        OpenFileDialog dialog = new OpenFileDialog
        {
            Filter = LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.КССФайлы___ies___ldt____ies___ldt_iesФайлы___ies____ies_ldtФайлы___ldt____ldt)
        };
        if (KccData.KccFileName != null)
        {
            // Only the bare name is pre-filled, not the folder of the previous file.
            dialog.FileName = Path.GetFileName(KccData.KccFileName);
        }
        if (dialog.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>()) != DialogResult.OK)
        {
            return false;
        }

        // On failure ParseKccData restores the previous file name and leaves CurvePm untouched, so
        // the view keeps showing the old curve.
        if (!KccData.ParseKccData(dialog.FileName))
        {
            MessageBox.Show(LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.ФайлНекорректен_));
        }
        else
        {
            _kccComponent.SetData(KccData.CurvePm);
        }
        // True means the user confirmed a file, even if it failed to parse.
        return true;
    }
}
