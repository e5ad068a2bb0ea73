using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Core;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

using CaeProjectLD = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary;

namespace Prisarix.CAE.StampInfo
{
    /// <summary>
    /// Сервис документации
    /// </summary>
    [Component]
    public sealed class CaeStampInfoService : ICaeStampInfoService, ICustomFieldValuesSource, IAppProjectService
    {
        private readonly IMessageBox _messageBox;

        /// <summary>
        /// Снабдитель информацией для штампа
        /// </summary>
        private CaeStampInfo StampInfo { get; set; }

        public CaeStampInfoService(IMessageBox messageBox)
        {
            Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
            _messageBox = messageBox;
        }

        /// <summary>
        /// An unset StampType gives the base class. Otherwise Activator creates the configured
        /// type, and the "as" cast gives null if that type does not derive from CaeStampInfo.
        /// </summary>
        private CaeStampInfo CreateNewStampInfo()
        {
            // Если тип не определен
            if (StampType?.FullName == null)
            {
                return new CaeStampInfo();
            }

            // Если в качестве типа указан некорректный тип, то обрабатывать его корректно невозможно - будет исключение
            return Activator.CreateInstance(StampType) as CaeStampInfo;
        }

        /// <summary>
        /// Загрузка данных
        /// </summary>
        /// <param name="fullPath">Полный путь к файлу</param>
        public void LoadData(string fullPath)
        {
            try
            {
                // The file is parsed as StampType when it is set, so columns that belong only to
                // the subclass are read into the subclass.
                Type type = StampType ?? typeof(CaeStampInfo);

                // Если файл существует, то загружаю его
                if (File.Exists(fullPath))
                {
                    // Only the first row of the table file is used, and any further rows are
                    // ignored.
                    List<CaeStampInfo> info = TableFile.Open(type, fullPath).Cast<CaeStampInfo>().ToList();

                    // Если не удалось распарсить
                    if (info.IsEmpty())
                    {
                        // When the file exists but yields no rows, the user is told and defaults
                        // are used. A missing file falls back to defaults silently.
                        _messageBox.Show(CaeProjectLD.НевозможноЗагрузитьФайлНастроекШтампаБудутИспользованыНастройкиШтампаПоУмолчанию.GetLocalizedString());

                        StampInfo = CreateNewStampInfo();
                        return;
                    }

                    StampInfo = info.First();
                }
                else
                {
                    StampInfo = CreateNewStampInfo();
                }
            }
            catch (Exception ex)
            {
                // Any parse or I/O failure is logged, not rethrown, and StampInfo is always left
                // set to a fresh default.
                ExceptionLogger.Log(ex, CaeProjectLD.НевозможноЗагрузитьФайлНастроекШтампа.GetLocalizedString());
                StampInfo = CreateNewStampInfo();
            }
        }

        public Type StampType { get; set; }

        /// <summary>
        /// Сохранение данных
        /// </summary>
        /// <param name="fullPath">Полный путь к файлу</param>
        public void SaveData(string fullPath)
        {
            // If nothing was loaded, this creates defaults and writes no file, so the first save
            // after startup can leave the disk untouched.
            if (StampInfo == null)
            {
                StampInfo = CreateNewStampInfo();
                return;
            }

            try
            {
                List<CaeStampInfo> info = new List<CaeStampInfo> { StampInfo };

                // The file is saved as the runtime type of StampInfo, so a later load with the
                // same StampType reads the same columns back.
                TableFile
                    .Save(StampInfo.GetType(), info, fullPath);
            }
            catch (DirectoryNotFoundException)
            {
                // Папки нет, игнорируем
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex, CaeProjectLD.НевозможноСохранитьФайлНастроекШтампа.GetLocalizedString());
            }
        }

        /// <summary>
        /// Создать конфигурацию по умолчанию
        /// </summary>
        /// <param name="fullPath">Полный путь</param>
        public void CreateDefaultConfiguration(string fullPath)
        {
        }

        /// <summary>
        /// Список параметров для штампа
        /// </summary>
        IDictionary<string, string> ICustomFieldValuesSource.GetCustomFieldValues()
        {
            if (StampInfo == null)
            {
                return new Dictionary<string, string>();
            }

            // The report kind is used for a single request and then cleared, so a caller must set
            // ReportType again before each request. Without it, the document title falls back to
            // empty.
            var data = StampInfo.GetData(ReportType);

            ReportType = null;

            return data;
        }
        
        /// <summary>
        /// Тип документации, для которого запрашиваются данные для штампа
        /// </summary>
        public object ReportType { get; set; }
    }
}
