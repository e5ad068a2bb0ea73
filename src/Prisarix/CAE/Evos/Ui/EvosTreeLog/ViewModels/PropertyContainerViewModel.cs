using System.Collections.Generic;
using Evos.Api.Model;
using Evos.Api.Model.Output;
using Prisarix.CAE.Db.Evos.Models;

namespace Prisarix.CAE.Evos.Ui.EvosTreeLog.ViewModels
{
    /// <summary>
    /// Свойство объекта, которое было экспортировано в файл.
    /// </summary>
    public sealed class ExportablePropertyViewModel
    {
        /// <summary>
        /// Имя свойства.
        /// </summary>
        public string? Name { get; set; }

        /// <summary>
        /// Значение свойства.
        /// </summary>
        public string? Value { get; set; }

        /// <summary>
        /// Значение пустое.
        /// </summary>
        public bool IsEmpty { get; set; }

        /// <summary>
        /// Статус экспортируемого свойства.
        /// </summary>
        public SettingPropertyResult Status { get; set; }
    }

    /// <summary>
    /// ViewModel для одного дополнительного свойства EVOS.
    /// </summary>
    public sealed class EvosPropertyViewModel
    {
        /// <summary>
        /// Имя свойства.
        /// </summary>
        public string? Name { get; set; }

        /// <summary>
        /// Значение свойства.
        /// </summary>
        public object? Value { get; set; }

        /// <summary>
        /// Является ли свойство ключевым.
        /// </summary>
        public bool IsKey { get; set; }

        /// <summary>
        /// Значение свойства пусто.
        /// </summary>
        public bool IsEmpty { get; set; }
    }

    /// <summary>
    /// ViewModel для отображения одного объекта свойств.
    /// </summary>
    public sealed class PropertyContainerViewModel
    {
        /// <summary>
        /// Объект свойств, к которому относится ViewModel.
        /// </summary>
        public IReadOnlyExchangePropertyContainer Container { get; }

        /// <summary>
        /// Заголовок (имя объекта).
        /// </summary>
        public string? Header { get; }

        /// <summary>
        /// Имя объекта-предка (например, "GeometryData").
        /// </summary>
        public string? SourceObjectHeader { get; }

        /// <summary>
        /// Идентификатор модели в базе данных.
        /// </summary>
        public string? ModelId { get; }

        /// <summary>
        /// Уровень вывода ошибки в лог.
        /// </summary>
        public OutputLevel Level { get; }

        /// <summary>
        /// Экспортируемые ключевые свойства из БД (секция с заголовком).
        /// </summary>
        public IReadOnlyList<ExportablePropertyViewModel>? ExportableProperties { get; }

        /// <summary>
        /// Заголовок секции экспортируемых свойств.
        /// </summary>
        public string ExportablePropertiesSectionLabel { get; }

        /// <summary>
        /// Дополнительные свойства EVOS, отображаемые в сворачивающемся блоке.
        /// </summary>
        public IReadOnlyList<EvosPropertyViewModel>? EvosProperties { get; }

        /// <summary>
        /// Имеются ли среди свойств ошибки (свойства с ошибками, предупреждениями, пропущенных свойства).
        /// </summary>
        public bool HasEvosErrors { get; }

        /// <summary>
        /// Конструктор.
        /// </summary>
        public PropertyContainerViewModel(IReadOnlyExchangePropertyContainer propertyContainer,
            string? header = null,
            string? sourceObjectHeader = null,
            string? modelId = null,
            OutputLevel level = OutputLevel.Info,
            IReadOnlyList<ExportablePropertyViewModel>? exportableProperties = null,
            string exportablePropertiesSectionLabel = null,
            IReadOnlyList<EvosPropertyViewModel>? evosProperties = null,
            bool hasEvosErrors = false)
        {
            // The values are stored exactly as given, without null checks; the grid treats a null
            // Container as nothing to show.
            Container = propertyContainer;
            Header = header;
            SourceObjectHeader = sourceObjectHeader;
            ModelId = modelId;
            Level = level;
            ExportableProperties = exportableProperties;
            // A null label is stored as is, even though the property type is non-nullable; the
            // grid then falls back to the localized default label.
            ExportablePropertiesSectionLabel = exportablePropertiesSectionLabel;
            EvosProperties = evosProperties;
            HasEvosErrors = hasEvosErrors;
        }
    }
}
