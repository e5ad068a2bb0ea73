/*
 * Opens the log tree window for a set of root nodes and XAML templates. It opens the window either
 * modally over the dialog stack or as a modeless window attached to the main window. Both paths
 * check the same arguments and initialize the window the same way before showing it.
 */
using System.Collections.Generic;
using System.Windows;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.ViewModels;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.Views;
using Prisarix.CAE.Evos.Ui.TreeLog.Interfaces;
using Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.Ui.TreeLog.Services;

[Component]
public class LogTree : ILogTree
{
    private readonly IDialogStack _dialogStack;
    
    public LogTree(
        IDialogStack dialogStack)
    {
        _dialogStack = dialogStack;

        Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
    }
    
    public void ShowDialog(IEnumerable<TreeLogNode> rootNodes, ResourceDictionary templates, string title)
    {
        Guard.ThrowIf.Argument.IsNull(templates, nameof(templates));
        Guard.ThrowIf.Argument.IsNull(rootNodes, nameof(rootNodes));
        
        var window = new TreeLogWindow();
        window.Initialize(rootNodes, templates, title);
        
        // Blocks until the window closes, and the dialog result is discarded.
        window.ShowDialogOnOwner(_dialogStack);
    }
    
    public void Show(IEnumerable<TreeLogNode> rootNodes, ResourceDictionary templates, string title)
    {
        Guard.ThrowIf.Argument.IsNull(templates, nameof(templates));
        Guard.ThrowIf.Argument.IsNull(rootNodes, nameof(rootNodes));
        
        var window = new TreeLogWindow();
        window.Initialize(rootNodes, templates, title);
        
        // Returns as soon as the window is shown; the window then lives on its own.
        window.AttachToMainWindow();
        window.Show();
    }
}
