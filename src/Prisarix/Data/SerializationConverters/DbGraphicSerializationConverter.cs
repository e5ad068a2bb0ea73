using System.Collections.Generic;
using Prisarix.Data.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;

namespace Prisarix.Data.SerializationConverters
{
    /// <summary>
    /// Переносит байты графики из колонки со старым именем (<see cref="DataOldGraphicFieldAttribute"/>)
    /// в поле под новым именем и удаляет старую колонку.
    /// </summary>
    public static class DbGraphicSerializationConverter
    {
        /// <summary>
        /// Для каждого объекта таблицы, у которого в старой колонке есть байты, а новое поле пусто,
        /// записывает эти байты в новое поле. Старая колонка удаляется и тогда, когда переносить
        /// было нечего.
        /// </summary>
        public static void Convert(IDataSource dataSource, Dictionary<IDataField, DataOldFieldNameAttributeBase> converters, IProgressState progressState)
        {
            try
            {
                dataSource.BeginUpdateTypedSources();

                int count = 0;
                foreach (var converter in converters)
                {
                    if (dataSource.DataTypedSources[converter.Key.DataType] is DataTypedSource typedSource)
                        count += typedSource.DataObjects.Count;
                }

                progressState.ProgressHeaderText = DataBaseLocalizationDictionary.КонвертированиеБД.GetLocalizedString();
                double percentStep = count == 0 ? 0 : 100d / count;
                double percent = 0;
                foreach (var converter in converters)
                {
                    if (!(dataSource.DataTypedSources[converter.Key.DataType] is DataTypedSource typedSource))
                        continue;
                    if (!(converter.Value is DataOldGraphicFieldAttribute attribute))
                        continue;

                    var field = converter.Key;
                    foreach (DataObject dataObject in typedSource.DataObjects)
                    {
                        if (dataObject.GetSqlValue(attribute.OldName) is byte[] oldBytes && oldBytes.Length > 0)
                        {
                            var current = field.GetValue(dataObject) as byte[];
                            if (current == null || current.Length == 0)
                                field.SetValue(dataObject, oldBytes);
                        }

                        percent += percentStep;
                        progressState.ProgressValue = (int)percent;
                    }

                    typedSource.RemoveSqlColumn(attribute.OldName);
                }
            }
            finally
            {
                dataSource.EndUpdateTypedSources();
            }
        }
    }
}
