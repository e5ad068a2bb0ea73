/*
 * Central studio contract that brings together configuration and backup control, plug-ins,
 * commands, bars and events, and the document and project type registries. It also exposes the
 * workspace, the main form, the active item, document, project and window, undo contexts, error
 * reporting, selection and the reflector.
 */
using System;
using Prisarix.Platform.FormExtension;
using Prisarix.Reflection;
using Prisarix.Studio.Core.Events;
using Prisarix.Studio.Solution;
using Prisarix.Studio.UI;

namespace Prisarix.Studio.Core;

public interface IStudio
{ // студио должна вести себя как CwAddIn  - т.к. является частью этого мира
    // папки нужные студиону
    IDirectories Directories { get; }
    ConfigGeneral Config { get; }
    void StopBackup();
    void RestoreBackup();

    IPlugInSystem PlugIns { get; }
    ICommands Commands { get; }
    IBars Bars { get; }
    void ExecuteCommand(ICommand command);
    IStudioEvents Events { get; }

    IDocumentTypeCollection DocTypes { get; }
    IProjectTypeCollection PrjTypes { get; }

    IWorkspace Workspace { get; }

    IMainForm MainForm { get; }

    /// <summary>
    /// ActiveItem is settable, and OpenViewCommand reads it as the document whose view it opens.
    /// </summary>
    Prisarix.Studio.Solution.IItemObject ActiveItem { get; set; }
    /// <summary>
    /// ActiveDocument is what the Supported checks of OpenViewCommand and ExcludeItemCommand
    /// inspect.
    /// </summary>
    IDocument ActiveDocument { get; }
    IProject ActiveProject { get; }
    IControl ActiveWindow { get; }

    bool Quit();


    /// <summary>
    /// Takes any object and returns the IUndoContext that the studio associates with it.
    /// </summary>
    IUndoContext SetUndoContext(object obj);

    void ReportError(Exception exception);
    object Selection { get; set; }

    IReflector Reflector { get; }

    /// <summary>
    /// Путь к настройкам Studio
    /// </summary>
    string SettingsPath { get; }
}
