using System;
using System.Linq;
using Prisarix.Platform.Platform;
using Prisarix.Utils;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.UI;
using Prisarix.Studio.UI.Bars;
using Prisarix.Studio.Utils;

namespace Prisarix.Studio.Core.UI;

/// <summary>
/// The studio's window: on connect it builds the main window (menu, tool bar, status line,
/// document area) and, for every plug-in, the bars and controls that the plug-in's assembly
/// declares; it owns the studio's list of bars and its command processor.
/// </summary>
[Component]
internal sealed class UIExtension : IExtension
{
    private static IWindowBuilder _windowBuilder;
    private static CommandProcessor _commandProcessor;
    private readonly IWindowFactory _windowFactory;

    public UIExtension(IWindowBuilder windowBuilder, IWindowFactory windowFactory)
    {
        Guard.ThrowIf.Argument.IsNull(windowBuilder, nameof(windowBuilder));
        Guard.ThrowIf.Argument.IsNull(windowFactory, nameof(windowFactory));
        _windowBuilder = windowBuilder;
        _windowFactory = windowFactory;
    }

    /// <summary>
    /// The bars of the studio (menus, tool bands, panes); plug-ins and the studio add theirs here,
    /// even before the main window is built.
    /// </summary>
    public static BarList Bars { get; } = new BarList();

    /// <summary>
    /// Runs the studio's commands; made on first use (its worker thread starts then).
    /// </summary>
    public static CommandProcessor CommandProcessor => _commandProcessor ??= new CommandProcessor();

    /// <summary>
    /// The main window; null until the extension has connected.
    /// </summary>
    public static IMainForm MainForm => _windowBuilder?.MainForm;

    /// <summary>
    /// The main window as the object it is (a WPF window).
    /// </summary>
    public static object Form => MainForm;

    public void OnConnect(IStudio studio)
    {
        _windowBuilder.BuildMainForm();
        _windowBuilder.BuildMainMenu();
        _windowBuilder.BuildToolBar();
        _windowBuilder.BuildStatus();
        _windowBuilder.BuildBrowser();
    }

    public void OnStartUp(IStudio studio)
    {
    }

    /// <summary>
    /// Builds what the plug-in's assembly declares: its bars first, then the controls, which
    /// find their bars by name.
    /// </summary>
    public void OnAddInsUpdate(IStudio studio, IPlugIn plugIn)
    {
        var assembly = plugIn?.Assembly;
        if (assembly == null)
        {
            return;
        }

        foreach (BarAttribute bar in assembly.GetCustomAttributes(typeof(BarAttribute), false).Cast<BarAttribute>())
        {
            _windowFactory.CreateBar(bar);
        }

        foreach (ControlAttribute control in assembly.GetCustomAttributes(typeof(ControlAttribute), false)
                     .Cast<ControlAttribute>()
                     .Where(attribute => attribute is not BarAttribute))
        {
            _windowFactory.CreateControl(control);
        }
    }

    public void OnShutDown(IStudio studio)
    {
    }

    /// <summary>
    /// The studio is unloading: the bars are dropped.
    /// </summary>
    public void OnDisconnect(IStudio studio)
    {
        Bars.Clear();
    }
}
