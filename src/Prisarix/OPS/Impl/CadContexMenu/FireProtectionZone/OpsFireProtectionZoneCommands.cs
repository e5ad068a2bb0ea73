/*
 * Three context-menu CAD commands act on fire protection zones stored in object extensions. Create
 * and delete start from the current selection and keep only objects that carry an
 * IOpsFireProtectionZoneExtension. They read text from the command line and pass each kept object
 * to FireProtectionZoneManager. Highlight instead loads a fresh net and finds every node whose
 * zones match an entered category and name. It highlights those objects in the configured color,
 * waits for the user, then removes the highlight. Each command returns early, without changes,
 * when a required entry is blank or, in create and highlight, when the category fails
 * IsValidZoneType.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE.Localization;
using Prisarix.Extensions;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.FireProtectionZone;
using Prisarix.OPS.OpsContours;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using System.Linq;
using Prisarix.Acad.Net;
using System;
using Prisarix.Settings;
using Prisarix.Utils;

namespace Prisarix.OPS.Impl.CadContexMenu.FireProtectionZone;

/// <summary>
/// The category is validated before the name is asked for, so an invalid category ends the command
/// after a single prompt.
/// </summary>
[CadCommand]
internal sealed class CreateFireProtectionZoneCommand : ICreateFireProtectionZoneCommand
{
    private readonly ICadOpenService _openService;
    private readonly IAcadHighlightManager _highlightService;
    private readonly IFireProtectionZoneTypesProvider _fireProtectionZoneTypesProvider;
    private readonly IExistingFireProtectionZoneProvider _existingFireProtectionZoneProvider;

    public CreateFireProtectionZoneCommand(
        ICadOpenService openService, 
        IScaledSelectionService selectionService,
        IAcadHighlightManager highlightService,
        IFireProtectionZoneTypesProvider fireProtectionZoneTypesProvider,
        IExistingFireProtectionZoneProvider existingFireProtectionZoneProvider)
    {
        highlightService.NotNull();
        openService.NotNull();
        selectionService.NotNull();
        fireProtectionZoneTypesProvider.NotNull();
        existingFireProtectionZoneProvider.NotNull();

        _openService = openService;
        _highlightService = highlightService;
        _fireProtectionZoneTypesProvider = fireProtectionZoneTypesProvider;
        _existingFireProtectionZoneProvider = existingFireProtectionZoneProvider;
    }

    public string Group => "CONTEXT_MENU_COMMANDS";

    public string Name => "CW_CREATE_FIRE_PROTECTION_ZONE_IN_ROOMS";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.Cad;

    public void Invoke()
    {
        // Only the selection call runs here. The extension filter is deferred: it runs in the loop
        // below, after both prompts, and not at all if Invoke returns early.
        var targetZoneContours = _openService
            .GetSelectedOrSelectObjects()
            .Where(o => o.GetExtension<IOpsFireProtectionZoneExtension>() is not null);

        string fireZoneCategory;
        _highlightService.AcadGetUserInputWithSpaces(LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.введитеКатегориюРайонаТушенияПожара), out fireZoneCategory);

        // The category is checked exactly as entered, with no trimming, while the name below is
        // trimmed.
        if (!_fireProtectionZoneTypesProvider.IsValidZoneType(fireZoneCategory))
        {
            var invalidZoneCategoryMessage = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.вВедираннойКатегорииИзвековКоасХладонаВогнетушителяНеПодключеныКОборудованиюАлсКИсключаемДанныйТипИзВозможныхТипов);
        
            _highlightService.AcadConsolePrint(invalidZoneCategoryMessage);
            return;
        }

        string? fireZoneName;
        _highlightService.AcadGetUserInputWithSpaces(LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.введитеНаименованиеРайона), out fireZoneName);

        // Trimming comes before the blank check, so "  North  " is stored as "North". An entry of
        // only spaces becomes "" and ends the command.
        fireZoneName = fireZoneName?.Trim();

        if (string.IsNullOrWhiteSpace(fireZoneName))
            return;

        // Each kept object gets its own UpsertFireZone call with the same category, name and
        // provider; if no object passes the filter, no call is made.
        foreach (var zone in targetZoneContours)
        {
            FireProtectionZoneManager.UpsertFireZone(zone, fireZoneCategory, fireZoneName, _existingFireProtectionZoneProvider);
        }
    }
}

/// <summary>
/// Deletes using a single text entry with no type validation, applied to every selected object that
/// has the zone extension.
/// </summary>
[CadCommand]
public class DeleteFireProtectionZoneCommand : IDeleteFireProtectionZoneCommand
{
    private readonly ICadOpenService _openService;
    private readonly IAcadHighlightManager _highlightService;

    public DeleteFireProtectionZoneCommand(
        ICadOpenService openService, 
        IScaledSelectionService selectionService,
        IAcadHighlightManager highlightService,
        IFireProtectionZoneTypesProvider fireProtectionZoneTypesProvider)
    {
        highlightService.NotNull();
        openService.NotNull();
        selectionService.NotNull();
        fireProtectionZoneTypesProvider.NotNull();

        _openService = openService;
        _highlightService = highlightService;
    }

    public string Group => "CONTEXT_MENU_COMMANDS";

    public string Name => "CW_DELETE_FIRE_PROTECTION_ZONE_IN_ROOMS";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.Cad;

    public void Invoke()
    {
        var targetZoneContours = _openService
            .GetSelectedOrSelectObjects()
            .Where(o => o.GetExtension<IOpsFireProtectionZoneExtension>() is not null);

        string? fireZoneName;
        // The entered text is not trimmed, so leading or trailing spaces become part of the value
        // passed to DeleteFireZone.
        _highlightService.AcadGetUserInputWithSpaces(LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.введитеКатегориюРайонаТушенияПожара), out fireZoneName);

        if (string.IsNullOrWhiteSpace(fireZoneName))
            return;

        foreach (var zone in targetZoneContours)
        {
            FireProtectionZoneManager.DeleteFireZone(zone, fireZoneName);
        }
    }
}

/// <summary>
/// Works on the whole loaded net rather than the selection and changes no zone data; both entries
/// are collected before the category is validated.
/// </summary>
[CadCommand]
public class HighlightFireProtectionZoneCommand : IHighlightFireProtectionZoneCommand
{
    private readonly IAcadHighlightManager _highlightService;
    private readonly IFireProtectionZoneTypesProvider _fireProtectionZoneTypesProvider;
    private readonly ISettingsService _settings;
    private readonly ICwCadSelectionManager _selectionManager;
    private readonly IAcadNetFactory _netFactory;

    public HighlightFireProtectionZoneCommand(
        IScaledSelectionService selectionService,
        IAcadHighlightManager highlightService,
        IFireProtectionZoneTypesProvider fireProtectionZoneTypesProvider,
        ISettingsService settings,
        ICwCadSelectionManager selectionManager,
        IAcadNetFactory netFactory)
    {
        highlightService.NotNull();
        selectionService.NotNull();
        fireProtectionZoneTypesProvider.NotNull();
        settings.NotNull();
        selectionManager.NotNull();
        netFactory.NotNull();

        _highlightService = highlightService;
        _fireProtectionZoneTypesProvider = fireProtectionZoneTypesProvider;
        _settings = settings;
        _selectionManager = selectionManager;
        _netFactory = netFactory;
    }

    public string Group => "CONTEXT_MENU_COMMANDS";

    public string Name => "CW_HIGHLIGHT_FIRE_PROTECTION_ZONE";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.Cad;

    public void Invoke()
    {
        string? fireZoneCategory;
        _highlightService.AcadGetUserInputWithSpaces(LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.введитеКатегориюРайонаТушенияПожара), out fireZoneCategory);

        if (string.IsNullOrWhiteSpace(fireZoneCategory))
            return;

        string? fireZoneName;
        _highlightService.AcadGetUserInputWithSpaces(LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.введитеНаименованиеРайона), out fireZoneName);

        if (string.IsNullOrWhiteSpace(fireZoneName))
            return;

        // Validation comes after both prompts, so an invalid category is reported only once a
        // non-blank name has also been entered.
        if (!_fireProtectionZoneTypesProvider.IsValidZoneType(fireZoneCategory))
        {
            var invalidZoneCategoryMessage = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.вВедираннойКатегорииИзвековКоасХладонаВогнетушителяНеПодключеныКОборудованиюАлсКИсключаемДанныйТипИзВозможныхТипов);
        
            _highlightService.AcadConsolePrint(invalidZoneCategoryMessage);
            return;
        }

        // A new net is created and loaded on each call, and its nodes are the search space for the
        // match below.
        var net = _netFactory.NewNet();
        net.Load();
        // A node qualifies when any of its FireZones has both ZoneType and ZoneName equal to the
        // entries by exact string comparison, so "A" does not match " A". Nodes without a
        // ParentObject are dropped before AcId is taken, and ToArray fixes the list before
        // highlighting.
        var objects = net.GetNodes<IOpsFireProtectionZoneExtension>()
            .Where(e => e.FireZones.Any
            (z => z.ZoneType == fireZoneCategory
                && z.ZoneName == fireZoneName))
            .SelectNotNull(e => e.ParentObject)
            .Select(c => c.AcId)
            .ToArray();
        // The color from settings is split into its R, G and B components for HighlightObjects.
        var _ObjectColor = _settings.GetColor(ColorTypes.HighlightColor);
        // SetObjectsSs receives an empty array before the highlight is applied.
        _selectionManager.SetObjectsSs(Array.Empty<ObjectId>());
        _highlightService.HighlightObjects(objects, _ObjectColor.R, _ObjectColor.G, _ObjectColor.B);
        // The highlight stays visible only while this call waits for the user. UnhighlightObjects
        // runs right after, even when no object matched and an empty array was highlighted.
        _highlightService.WaitUserResponce(LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.Расширить_таблицы_классификации_или_массива_классификации_групп_и_наборов_свойств_при_создании_хранилища));
        _highlightService.UnhighlightObjects();
    }
}
