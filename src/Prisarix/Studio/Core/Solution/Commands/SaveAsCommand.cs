/*
 * Saves the open workspace under a file the user picks in a .csw save dialog shown through the
 * main form, then records that path in the recent-projects history.
 */
using System.Windows.Forms;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core.UI.Commands;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Solution;
using DialogResult = System.Windows.Forms.DialogResult;

// ReSharper disable once CheckNamespace
namespace Prisarix.Studio.Core.Solution.Commands;

public sealed class SaveAsCommand : StudioCommand
{
    public SaveAsCommand(IMessageBox messageBox) : base(messageBox) { }

    public override bool Enabled
    {
        get { return Studio.Instance.Workspace.IsOpened; }
    }

    public override void Do()
    {
        SaveFileDialog d = new SaveFileDialog
            {
                Filter = @"Solution file (*.csw)|*.csw",
                Title = StudioKitLocalizationDictionary.SaveSolutionTitle.GetLocalizedString()
            };

        // Any result other than OK leaves both the workspace and the history unchanged.
        if (Studio.Instance.MainForm.ShowDialog(d) != DialogResult.OK)
        {
            return;
        }

        IWorkspace solution = Studio.Instance.Workspace;
        solution.SaveProjectAs(d.FileName);
        // The history is updated only after SaveProjectAs returns.
        RecentProjectCommand.AddToHistory(d.FileName);
    }
}
