/*
 * Lets the user pick one or more DWG files and adds each one to the current project as a Plan
 * document. Do collects the files and two scale values through dialogs, then passes them to
 * AddPlans. AddPlans may copy the files into the project folder and skips any file already in the
 * project. For each remaining file it opens a document, adds it to the project, saves the project
 * and sets the scales on its Plan. IsPlanExist and TryCopyFile report conflicts through the shared
 * message box and return a result that makes AddPlans skip that file.
 */
using Prisarix.CAE.Localization;
using Prisarix.CAE.Project;
using Prisarix.Extensions;
using static Prisarix.OS;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core.Localization;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Utils;
using System.Collections.Immutable;
using System.IO;
using System.Windows.Forms;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Prisarix.CAE.Project.DwgDocument;
public sealed class AddExistingPlanCommand : CaeProjectCommand
{
    private readonly IMessageBox _messageBox;
    private readonly IDialogStack _dialogStack;

    public AddExistingPlanCommand(
        ICaeApplication caeApplication,
        IMessageBox messageBox,
        IDialogStack dialogStack
    ) :
        base(caeApplication)
    {
        _messageBox = messageBox;
        _dialogStack = dialogStack;
    }

    public override void Do()
    {
        var project = Project;
        if (project is null)
        {
            return;
        }

        var docType = CaeApplication.Studio.DocTypes[typeof(Plan)];
        var projectDir = Path.GetDirectoryName(project.Path);
        // The dialog starts in the project folder only when that folder can be derived from the
        // project path and exists; otherwise the system default folder is used.
        var dialog = new OpenFileDialog();
        if (!string.IsNullOrEmpty(projectDir) && Directory.Exists(projectDir))
        {
            dialog.InitialDirectory = projectDir;
        }

        dialog.Multiselect = true;
        dialog.Filter = $"{docType.Name} (*.dwg)|*.dwg";
        if (dialog.ShowDialog(CaeApplication.Studio.MainForm as IWin32Window) != DialogResult.OK)
        {
            return;
        }

        if (dialog.FileNames.Length == 0)
        {
            return;
        }

        // The scale form starts with 1 and 100. If the user cancels it, these defaults are still
        // passed on and the files are still added.
        var unitScale = 1d;
        var scaleFactor = 100d;
        using (var dlg = new DwgDocumentForm())
        {
            dlg.UnitScale = unitScale;
            dlg.ScaleFactor = scaleFactor;
            if (dlg.ShowDialogOnOwner(_dialogStack) == DialogResult.OK)
            {
                unitScale = dlg.UnitScale;
                scaleFactor = dlg.ScaleFactor;
            }
        }

        AddPlans(project, dialog.FileNames.ToImmutableArray(), unitScale, scaleFactor);
    }

    /// <summary>
    /// Expects at least one file name, because the copy question is based on the folder of the
    /// first entry.
    /// </summary>
    internal void AddPlans(IProject project, ImmutableArray<string> fileNames, double acadScale, double paperScale)
    {
        Guard.ThrowIf.Argument.IsNull(project);
        var docType = CaeApplication.Studio.DocTypes[typeof(Plan)];
        var projectDir = Path.GetDirectoryName(project.Path);
        // The question is asked once for the whole batch, and only when the first file's folder
        // differs from the project folder by exact string comparison. The answer then applies to
        // every file.
        var copyFile = Path.GetDirectoryName(fileNames[0]) != projectDir
                       && _messageBox.Show(
                           CaeProjectLocalizationDictionary.СкопироватьВыбранныеФайлыВПапкуПроекта_.GetLocalizedString(),
                           CaeProjectLocalizationDictionary.ДобавлениеФайлаВПроект.GetLocalizedString(),
                           MessageBoxButton.YesNo,
                           MessageBoxImage.Question
                       )
                       == Prisarix.Platform.PlatformIfaces.DialogResult.Yes;
        for (var i = 0; i < fileNames.Length; ++i)
        {
            var fileName = fileNames[i];
            var name = Path.GetFileName(fileName);
            // A file already under the project folder (case-insensitive prefix check) is not
            // copied, even when the user agreed to copy.
            if (copyFile && !fileName.ToUpper().StartsWith(projectDir!.ToUpper()))
            {
                try
                {
                    // A false result means a file of that name already exists in the project
                    // folder. The user has been warned, and this file is skipped.
                    if (!TryCopyFile(projectDir, name, ref fileName))
                    {
                        continue;
                    }
                }
                catch (IOException exception)
                {
                    ExceptionLogger.Log(exception,
                        CaeProjectLocalizationDictionary.ВоВремяКопированияФайлаПроизошлаОшибка
                            .GetLocalizedString());
                    // An I/O failure while copying is logged and ends the whole loop, so none of
                    // the later files are added.
                    break;
                }
            }

            if (IsPlanExist(project, fileName, name))
            {
                continue;
            }

            if (docType.Create() is not IDocument doc)
            {
                continue;
            }

            doc.Open(fileName);
            project.Children.Add(doc);
            // The project is saved after each document is added, before the scales are set on that
            // document's Plan.
            project.Save();
            if (doc.Object is Plan newPlan)
            {
                newPlan.AcadScale = acadScale;
                newPlan.PaperScale = paperScale;
            }

            // Only the document created for the last file becomes active. If that file was
            // skipped, no document is activated.
            if (i == fileNames.Length - 1)
            {
                CaeApplication.Studio.ActiveItem = doc;
            }
        }
    }

    private bool IsPlanExist(IProject project, string path, string name)
    {
        var planExist = false;
        foreach (IDocument document in project.Documents)
        {
            // Paths are compared case-insensitively. The first match shows a message naming the
            // file and ends the search.
            if (document.Path.ToLower() == path.ToLower())
            {
                _messageBox.Show(
                    string.Format(CaeProjectLocalizationDictionary.Документ__0__УжеСуществует_.GetLocalizedString(),
                        name),
                    StudioCoreLocalizationDictionary._К_Ц.GetLocalizedString()
                );
                planExist = true;
                break;
            }
        }

        return planExist;
    }

    private bool TryCopyFile(string? parentDir, string? name, ref string path)
    {
        // The target is the project folder plus the bare file name. Two source files with the same
        // name from different folders therefore collide, and the second one is skipped.
        var newPath = PathCombiner.Combine(parentDir, name);
        if (File.Exists(newPath))
        {
            _messageBox.Show(
                string.Format(
                    CaeProjectLocalizationDictionary.Файл__0__УжеСуществуетВПапкеПроекта__1_.GetLocalizedString(), name,
                    newPath),
                CaeProjectLocalizationDictionary.ОшибкаКопирования.GetLocalizedString(),
                MessageBoxButton.OK,
                MessageBoxImage.Warning
            );
            return false;
        }

        // Overwriting is off. On success the caller's path is replaced by the path of the copy, so
        // the document is opened from the project folder.
        File.Copy(path, newPath, false);
        path = newPath;
        return true;
    }
}
