/*
 * Builds the main window and its parts step by step. BuildMainForm must come first, since every
 * other step reads MainForm. The menu and tool bar adapters are added to the studio's bar list
 * before they are created, and the document host keeps the studio's active item and undo context
 * in step with the active view.
 */
using Prisarix.Studio.Core.UI.Bars.Tool;
using Prisarix.Studio.Solution;
using Prisarix.Studio.UI;
using Prisarix.Studio.UI.Bars.Menu;
using Prisarix.Studio.UI.Forms;
using Prisarix.Utils;
using Prisarix.Platform.Platform;
using System.Linq;

namespace Prisarix.Studio.Core.UI;

[Component]
sealed class WindowBuilder : IWindowBuilder
{
    public MainWindow MainForm { get; private set; }
    IMainForm IWindowBuilder.MainForm => MainForm;

    public void BuildMainForm()
    {
        MainForm = new MainWindow(Prisarix.Studio.Core.Studio.Instance.Directories);
    }

    public void BuildMainMenu()
    {
        var mainMenu = new MainMenuAdapter(MainForm.MainMenuBar);
        Prisarix.Studio.Core.Studio.Instance.Bars.Add(mainMenu);
        mainMenu.Create();
        MainForm.MainMenu = mainMenu;
    }

    public void BuildToolBar()
    {
        var toolBar = new ToolBarAdapter(MainForm.ToolBarHost);
        Prisarix.Studio.Core.Studio.Instance.Bars.Add(toolBar);
        toolBar.Create();
        MainForm.ToolBar = toolBar;
        MainForm.LoadToolBandPlaces();
    }

    public void BuildStatus()
    {
    }

    public void BuildBrowser()
    {
        var documents = new Prisarix.Studio.UI.Controls.DocumentHost(MainForm.DockManager);
        documents.ActiveViewChanged += (_, _) =>
        {
            IView active = documents.ActiveView;
            // When no view is active, the previous active item and undo context stay as they are.
            if(active != null)
            {
                Prisarix.Studio.Core.Studio.Instance.ActiveItem = active.Document;
                Prisarix.Studio.Core.Studio.Instance.SetUndoContext(active);
            }
        };

        MainForm.Browser = documents;

        ((ICommandControl)MainForm.Upp).Create();

        // Upp is created just above and is itself a DockBarAdapter, so it is excluded here to
        // avoid a second Create.
        foreach(ICommandBar bar in Prisarix.Studio.Core.Studio.Instance.Bars)
        {
            if(bar != MainForm.Upp && bar is Bars.Dock.DockBarAdapter)
                bar.Create();
        }
    }
}
