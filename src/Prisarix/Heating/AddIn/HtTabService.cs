using System;
using System.Collections.Generic;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.MarkService;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.ModuleBase;
using Prisarix.Piping.Common.Forms.Gui;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.WaterSystems;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Settings;
using Prisarix.Utils;

namespace Prisarix.Heating.AddIn;

/// <summary>
/// Добавляет вкладки по настройке систем отопления в диалоговое окно настроек системы.
/// </summary>
[Component]
public sealed class HtTabService : CwComponent, ISettingsAddIn, IHtTabService
{
    /// <summary>
    /// Сервис для работы с общими настройками Тепло (Вода).
    /// </summary>
    private readonly IHtSettingService _htSettingService;

    /// <summary>
    /// Сервис для работы с настройками систем Тепло (Вода).
    /// </summary>
    private readonly IWaterSystemService _systemSettingsService;

    /// <summary>
    /// Сервис для работы трубопроводов Тепло (Вода).
    /// </summary>
    private readonly IWaterSystemConfigurationService _waterSystemConfigurationService;

    /// <summary>
    /// Сервис для работы с настройками системы.
    /// </summary>
    private readonly ISettingsService _settingsService;

    /// <summary>
    /// Основной сервис КАД-приложений.
    /// </summary>
    private readonly ICaeApplication _caeApplication;

    /// <summary>
    /// Служба для создания конфигурации трубопровода тепло (вода).
    /// </summary>
    private readonly IWsSystemConfigurationCreator _wsSystemConfigurationCreator;

    /// <summary>
    /// Сервис для расстановки марок.
    /// </summary>
    private readonly ICaeMarkableService _caeMarkableService;

    /// <summary>
    /// Инициализирует экземпляр класса <see cref="HtTabService"/>.
    /// </summary>
    /// <param name="htSettingService">Сервис для работы с общими настройками Тепло (Вода).</param>
    /// <param name="systemSettingsService">см. <see cref="IWaterSystemService"/></param>
    /// <param name="waterSystemConfigurationService">Сервис для работы трубопроводов Тепло (Вода).</param>
    /// <param name="settingsService">Сервис для работы с настройками системы.</param>
    /// <param name="caeApplication">см. <see cref="ICaeApplication"/>.</param>
    /// <param name="wsSystemConfigurationCreator">Служба для создания конфигурации трубопровода тепло (вода).</param>
    /// <param name="caeMarkableService">Сервис для расстановки марок.</param>
    public HtTabService(
        IHtSettingService htSettingService,
        IWaterSystemService systemSettingsService,
        IWaterSystemConfigurationService waterSystemConfigurationService,
        ISettingsService settingsService,
        ICaeApplication caeApplication,
        IWsSystemConfigurationCreator wsSystemConfigurationCreator,
        ICaeMarkableService caeMarkableService)
    {
        Guard.ThrowIf.Argument.IsNull(caeMarkableService);
        Guard.ThrowIf.Argument.IsNull(htSettingService);
        Guard.ThrowIf.Argument.IsNull(systemSettingsService);
        Guard.ThrowIf.Argument.IsNull(waterSystemConfigurationService);
        Guard.ThrowIf.Argument.IsNull(settingsService);
        Guard.ThrowIf.Argument.IsNull(caeApplication);
        Guard.ThrowIf.Argument.IsNull(wsSystemConfigurationCreator);
        _htSettingService = htSettingService;
        _systemSettingsService = systemSettingsService;
        _waterSystemConfigurationService = waterSystemConfigurationService;
        _settingsService = settingsService;
        _caeApplication = caeApplication;
        _wsSystemConfigurationCreator = wsSystemConfigurationCreator;
        _caeMarkableService = caeMarkableService;
    }

    /// <inheritdoc />
    List<ISettingsControl> ISettingsAddIn.SettingsTabs
    {
        get
        {
            // With no open project the list comes back empty, so the settings dialog shows none of
            // the heating tabs.
            List<ISettingsControl> settingsTabs = new List<ISettingsControl>();
            if (_caeApplication.CurProject is not null)
            {
                // The tabs are built anew on each read of this property, so every read subscribes
                // fresh handlers to fresh controls.
                WsSystemSettingsControl systemSettings = new WsSystemSettingsControl(true);
                systemSettings.SetManager(_systemSettingsService);
                SettingsControl systemSettingsСontrol = new SettingsControl(
                    HtAddinLocalizationDictionary.СистемыОтопления.GetLocalizedString(),
                    CaeProjectLocalizationDictionary.ТрубопроводыВладельца.GetLocalizedString(),
                    systemSettings);
                // Closing the systems tab saves the water system settings through the shared
                // handler.
                systemSettingsСontrol.CloseSettingsWindow += systemSettings_CloseSettingsWindow;
                settingsTabs.Add(systemSettingsСontrol);

                TubeConfigurationSettingsControl waterConfigurationSettings = new TubeConfigurationSettingsControl(
                    _waterSystemConfigurationService,
                    _wsSystemConfigurationCreator);
                SettingsControl waterConfigurationSettingsControl = new SettingsControl(
                    PipingCommonLocalizationDictionary.ТрубопроводыОтопления,
                    CaeProjectLocalizationDictionary.ТрубопроводыВладельца.GetLocalizedString(),
                    waterConfigurationSettings);
                // The pipeline configuration tab saves its own service on close rather than the
                // system settings.
                waterConfigurationSettingsControl.CloseSettingsWindow += (sender, args) =>
                {
                    _waterSystemConfigurationService.Save();
                };
                settingsTabs.Add(waterConfigurationSettingsControl);

                var htSettings = new TbProjectSettingsControl();
                htSettings.SetProjectInfo(_htSettingService.Settings);
                SettingsControl projectSettingsTab = new SettingsControl(
                    CaeProjectLocalizationDictionary.НастройкиВыработкиРешений.GetLocalizedString(),
                    CaeProjectLocalizationDictionary.ТрубопроводыВладельца.GetLocalizedString(),
                    htSettings);

                // The marks tab reuses the systems close handler, so closing it saves the water
                // system settings and not the mark settings.
                WcMarkPanel wcMarkPanel = new WcMarkPanel();
                wcMarkPanel.SetManager(_caeMarkableService);
                SettingsControl wcMarkPanelControl = new SettingsControl(
                    PlatformLocalizationDictionary.Формат.GetLocalizedString(),
                    CaeProjectLocalizationDictionary.Марки.GetLocalizedString(),
                    wcMarkPanel);
                wcMarkPanelControl.CloseSettingsWindow += systemSettings_CloseSettingsWindow;
                settingsTabs.Add(wcMarkPanelControl);

                // The project settings tab is created before the marks tab but is added last, so
                // it appears after it in the list.
                projectSettingsTab.CloseSettingsWindow += projectSettings_Closing;
                settingsTabs.Add(projectSettingsTab);
            }

            return settingsTabs;
        }
    }

    /// <inheritdoc />
    public override void Initialize()
    {
        // Registering with the settings service is what makes SettingsTabs get read when the
        // dialog opens.
        _settingsService.AddSettingsAddIn(this);
    }

    /// <summary>
    /// Обработчик события для настроек систем.
    /// </summary>
    /// <param name="sender">Источник события.</param>
    /// <param name="e">Параметры события.</param>
    private void systemSettings_CloseSettingsWindow(object? sender, EventArgs e)
    {
        _systemSettingsService.Save();
    }

    /// <summary>
    /// Обработчик события закрытия для настроек для проекта.
    /// </summary>
    /// <param name="sender">Источник события.</param>
    /// <param name="e">Параметры события.</param>
    private void projectSettings_Closing(object? sender, EventArgs e)
    {
        // Closing the project settings tab only marks the project as changed; nothing is saved
        // here, and a project closed in the meantime is skipped.
        if (_caeApplication.CurProject is not null)
        {
            _caeApplication.CurProject.IsDirty = true;
        }
    }
}
