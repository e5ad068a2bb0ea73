using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE;
using Prisarix.OPS.SensorInstaller;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.OPS.Module
{
    /// <summary>
    ///     Представляет компонент реализует чтение и запись настроек документа при открытии его из хранилища
    /// </summary>
    [Component]
    public sealed class OpsAppSettingService : IOpsAppSettingService, IAppProjectService
    {
        /// <summary>
        /// Starts with defaults, so SensorInstData is never null even before LoadData.
        /// </summary>
        public OpsAppSettingService()
        {
            SensorInstData = new OpsSensorInstData();
        }

        private void SetDefaultValues()
        {
            SensorInstData = new OpsSensorInstData();
        }

        /// <summary>
        ///     Получает настройки установки датчиков на схеме
        /// </summary>
        public OpsSensorInstData SensorInstData { get; private set; }

        /// <summary>
        ///     Читает настройки документа из файла
        /// </summary>
        /// <param name="fullPath"></param>
        public void LoadData(string fullPath)
        {
            Guard.ThrowIf.Argument.IsNull(fullPath, nameof(fullPath));

            // Only the first row of the file is used.
            var sensorInstData = TableFile.Open<OpsSensorInstData>(fullPath)?.FirstOrDefault();
            // A missing or empty file is replaced by defaults, and those defaults are written back
            // so the file exists on the next load.
            if (sensorInstData != null)
                SensorInstData = sensorInstData;
            else
            {
                SetDefaultValues();
                SaveData(fullPath);
            }
        }

        /// <summary>
        ///     Записывает настройки документа в файл
        /// </summary>
        /// <param name="fullPath"></param>
        public void SaveData(string fullPath)
        {
            Guard.ThrowIf.Argument.IsNull(fullPath, nameof(fullPath));

            // Settings are stored as a one-row table, matching how LoadData reads them.
            TableFile.Save(new List<OpsSensorInstData> { SensorInstData }, fullPath);
        }

        /// <summary>
        ///     Устанавливает настройки документа по умолчанию
        /// </summary>
        /// <param name="fullPath"></param>
        void IAppProjectService.CreateDefaultConfiguration(string fullPath)
        {
            SetDefaultValues();
        }
    }
}
