/*
 * Registers itself with the settings service on Initialize and builds a marking tab each time
 * SettingsTabs is read, but only while the CAE application has a current project. Each tab gets a
 * new panel over the shared masks and markable service. Closing the settings window calls Commit,
 * which re-reads the masks and saves them to the project.
 */
using System.Collections.Generic;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.CAE;
using Prisarix.CAE.MarkService;
using Prisarix.CAE.Localization;
using Prisarix.ModuleBase;
using Prisarix.Platform.Localization;
using Prisarix.Settings;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Marking;

/// <summary>
/// Вкладка маркировки в диалоге настроек.
/// <para>
/// Вкладка есть только при открытом проекте; при закрытии диалога маски фиксируются в проекте
/// через <see cref="AsuMarkingMasks"/>.
/// </para>
/// </summary>
[Component]
public sealed class AsuMarkingTab : CwComponent, ISettingsAddIn
{
    private readonly ISettingsService _settingsService;
    private readonly ICaeApplication _caeApplication;
    private readonly ICaeMarkableService _markable;
    private readonly IAsuMarkingMasks _masks;


    public AsuMarkingTab(
        ISettingsService settingsService,
        ICaeApplication caeApplication,
        ICaeMarkableService markable,
        IAsuMarkingMasks masks)
    {
        Guard.ThrowIf.Argument.IsNull(settingsService);
        Guard.ThrowIf.Argument.IsNull(caeApplication);
        Guard.ThrowIf.Argument.IsNull(markable);
        Guard.ThrowIf.Argument.IsNull(masks);

        _settingsService = settingsService;
        _caeApplication = caeApplication;
        _markable = markable;
        _masks = masks;
    }


    public override void Initialize()
    {
        _settingsService.AddSettingsAddIn(this);
    }

    public List<ISettingsControl> SettingsTabs
    {
        get
        {
            // Without an open project the empty list means no marking tab appears.
            if (_caeApplication.CurProject is null)
                return new List<ISettingsControl>();

            var tab = new SettingsControl(
                AsuAddinLocalizationDictionary.Маркировки.GetLocalizedString(),
                CaeProjectLocalizationDictionary.Маркировка.GetLocalizedString(),
                new AsuMarkingPanel(_masks, _markable));

            // Each read of SettingsTabs creates a new tab with its own handler, so Commit runs
            // once per created tab that is closed.
            tab.CloseSettingsWindow += (_, _) => _masks.Commit();

            return new List<ISettingsControl> { tab };
        }
    }
}
