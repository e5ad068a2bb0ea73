/*
 * Creates bars and their controls from attributes and wires each one to a command. CreateBar picks
 * the adapter kind from the prefix of the bar name and registers the adapter in UIExtension.Bars.
 * CreateControl finds the parent bar in the studio's bar list and returns null when that bar is
 * missing or the command is hidden. Commands come from the injected register, with a new instance
 * as the fallback.
 */
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Core.UI.Bars.Dock;
using Prisarix.Studio.Core.UI.Bars.Menu;
using Prisarix.Studio.Core.UI.Bars.Tool;
using static Prisarix.Studio.Images;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.UI;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System;
using Prisarix.Platform.Platform;

namespace Prisarix.Studio.Core.UI;

[Component]
sealed class WindowFactory : IWindowFactory
{
    private readonly IStudioCommandsRegister _commandsRegister;

    public WindowFactory(IStudioCommandsRegister commandsRegister)
    {
        Guard.ThrowIf.Argument.IsNull(commandsRegister, nameof(commandsRegister));
        _commandsRegister = commandsRegister;
    }

    public ICommandBar CreateBar(BarAttribute ba)
    {
        var bt = new BarItem(ba);
        ICommandBar control;
        // A name such as MainMenuFile gives a menu bar, ToolBarEdit gives a tool band, and any
        // other name gives a dock bar. The prefix match is case-sensitive and uses the current
        // culture.
        if(bt.Name.StartsWith(@"MainMenu"))
            control = new MenuBarAdapter(ba);
        else if(bt.Name.StartsWith(@"ToolBar"))
            control = new ToolBandAdapter(ba);
        else
            control = new Bars.Dock.DockBarAdapter(ba);

        UIExtension.Bars.Add(control);
        SetupIcon(control, ba);
        var ccommand = ba.CommandType;
        if(ccommand != null)
        {
            var command = GetCommand(ba.CommandType);
            if(command != null)
                control.Command = command;
        }
        return control;
    }

    public ICommandControl CreateControl(ControlAttribute ca)
    {
        var control = new ControlItem(ca);
        var bar = Prisarix.Studio.Core.Studio.Instance.Bars[control.Parent];
        if(bar == null)
            return null;
        var ccommand = control.CommandType;
        Prisarix.Studio.Core.ICommand command = null;
        if(ccommand != null)
            command = GetCommand(control.CommandType);
        // Hidden commands get no control, for example CheckUpdatesCommand when the language is RU.
        if(command != null && !command.IsVisible)
            return null;
        var nc = bar.CreateControl(control.Name,command);
        nc.Text = control.Caption;
        nc.Index = control.Index;
        SetupIcon(nc, ca);
        return nc;
    }

    /// <summary>
    /// Unlike the other overload, this one checks visibility before the bar lookup and leaves the
    /// control's text and index unset.
    /// </summary>
    public ICommandControl CreateControl(ControlAttribute ca,Prisarix.Studio.Core.ICommand command)
    {
        if(command!=null && !command.IsVisible)
            return null;
        var control = new ControlItem(ca);
        var bar = Prisarix.Studio.Core.Studio.Instance.Bars[control.Parent];
        if(bar == null)
            return null;
        var nc=bar.CreateControl(control.Name, command);
        SetupIcon(nc, ca);
        return nc;
    }

    void SetupIcon(ICommandControl control, ControlAttribute attr)
    {
        try
        {
            object image = attr.Image;
            if(image != null)
                control.Icon = ImageCache.GetImage(image);
        }
        catch(Exception ex)
        {
            ExceptionLogger.Log(ex);
        }
    }

    Prisarix.Studio.Core.ICommand GetCommand(Type commandType)
    {
        var command = _commandsRegister.GetCommand(commandType);
        if(command == null)
            command = Activator.CreateInstance(commandType) as Prisarix.Studio.Core.ICommand;
        return command;
    }
}
