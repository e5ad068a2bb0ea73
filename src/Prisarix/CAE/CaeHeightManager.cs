using System;
using Microsoft.Extensions.Logging;
using static Prisarix.OS;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using System.Collections.Generic;

namespace Prisarix.CAE
{
    /// <summary>
    /// Менеджер высот по умолчанию
    /// </summary>
    [Prisarix.Utils.Component]
    public sealed class CaeHeightManager : ICaeHeightManager
    {
        /// <summary>
        /// Создать и добавить настройку
        /// Параметры, которые необходимо сохранить, передаются через параметры
        /// </summary>
        /// <param name="name">Уникальное имя параметра</param>
        /// <param name="descName">Имя параметра, выводимое на странице</param>
        /// <param name="defHeight">Высота</param>
        public void AddHeight(string name, object descName, double defHeight)
        {                        
            // The description is localized once when added, so the stored record holds text in the
            // current language.
            SettingsManager.AddSettingRecord(HeightConfigFileName, new CaeDefHeightRecord(name, LocalizationManager.Localize(descName), defHeight));
        }

        /// <summary>
        /// Получить запись через имя устройства
        /// </summary>
        /// <param name="deviceName">Имя устройства</param>
        public CaeDefHeightRecord GetHeightRecord(string deviceName)
        {
            return SettingsManager.GetSettingRecord<CaeDefHeightRecord>(HeightConfigFileName, deviceName);
        }

        /// <summary>
        /// ICaeHeightManager.Load
        /// </summary>
        public void Load()
        {
            // Load errors, such as a missing or broken Height.config, are swallowed, leaving the
            // records as they were before the call.
            try
            {
                SettingsManager.LoadSetting(HeightConfigFileName);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// ICaeHeightManager.Save
        /// </summary>
        public void Save()
        {
            // Unlike Load, save failures reach the caller.
            SettingsManager.SaveSetting(HeightConfigFileName);
        }

        /// <summary>
        /// Имя отчета для настроек 
        /// </summary>
        public static string HeightConfigFileName => @"Height.config";

        /// <summary>
        /// Получить список записей
        /// </summary>
        public List<CaeDefHeightRecord> Records => SettingsManager.GetSettingRecords<CaeDefHeightRecord>(HeightConfigFileName);
    }
}
