/*
 * Base for context-menu builders that offer one light-calculation command. It builds a single menu
 * item bound to the injected CAD command and decides whether the item applies by delegating to
 * CalcLightCommandSupportChecker. Subclasses supply the service for that check through
 * LightCalcService, and their own Name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.ObjectLib.ESN.ElContours;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.ESN.Ifaces;

namespace Prisarix.ObjectLib.ESN.CadContextMenu.CalcLight;

public abstract class CalcLightCommandBuilderBase : ICommandBuilder
{
    private readonly ICalcLightCadCommand _cadCommand;
    private readonly ILightCalcService _lightCalcService;

    public abstract ILightCalcService LightCalcService { get; }

    public abstract string Name { get; }

    protected CalcLightCommandBuilderBase(ICalcLightCadCommand cadCommand, ILightCalcService lightCalcService)
    {
        Guard.ThrowIf.Argument.IsNull(lightCalcService);
        Guard.ThrowIf.Argument.IsNull(cadCommand);
        _cadCommand = cadCommand;
        _lightCalcService = lightCalcService;
    }

    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        string span = PlatformLocalizationDictionary.Switch_group_cad_command_name.GetLocalizedString();
        // The item's label is the CommandText of the service given to the constructor, while
        // Support checks against the LightCalcService property; the group text is the localized
        // switch-group name.
        MenuCommand item = new MenuCommand(_cadCommand, _lightCalcService.CommandText, span, Array.Empty<string>());
        return new List<MenuCommand> { item };
    }

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        // A new checker is built on every call, so each check reads LightCalcService from the
        // subclass at that moment.
        CalcLightCommandSupportChecker checker = new CalcLightCommandSupportChecker(LightCalcService);
        return checker.Support(objects);
    }
}
