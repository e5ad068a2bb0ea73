using System.Collections.Generic;
using Prisarix.Data.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;

namespace Prisarix.Data.SerializationConverters
{
    /// <summary>
    /// Carries the graphic bytes of a database saved before the graphic field got its own column:
    /// each row's bytes move from the old column (<see cref="DataOldGraphicFieldAttribute"/>) to the
    /// field's column as they are, and the old column is dropped. Reading the field accepts both
    /// packed and unpacked bytes, and the graphic converter of older branches packs them later.
    /// </summary>
    public static class DbGraphicSerializationConverter
    {
        public static void Convert(IDataSource dataSource, Dictionary<IDataField, DataOldFieldNameAttributeBase> converters,
                                   IProgressState progressState)
        {
            Guard.ThrowIf.Argument.IsNull(dataSource, nameof(dataSource));
            Guard.ThrowIf.Argument.IsNull(converters, nameof(converters));
            Guard.ThrowIf.Argument.IsNull(progressState, nameof(progressState));

            try
            {
                dataSource.BeginUpdateTypedSources();

                var count = 0;
                foreach (var converter in converters)
                {
                    if (dataSource.DataTypedSources[converter.Key.DataType] is DataTypedSource typedSource)
                    {
                        count += typedSource.DataObjects.Count;
                    }
                }

                progressState.ProgressHeaderText = DataBaseLocalizationDictionary.КонвертированиеБД.GetLocalizedString();
                var percentStep = count == 0 ? 0d : 100d / count;
                var percent = 0d;

                foreach (var converter in converters)
                {
                    if (!(dataSource.DataTypedSources[converter.Key.DataType] is DataTypedSource typedSource)
                        || !(converter.Value is DataOldGraphicFieldAttribute attribute))
                    {
                        continue;
                    }

                    var fieldName = converter.Key.Name;
                    foreach (IDataObject dataObject in typedSource.DataObjects)
                    {
                        // Rows without bytes in the old column keep what the field already holds.
                        if (dataObject.GetSqlValue(attribute.OldName) is byte[] bytes)
                        {
                            dataObject.SetSqlValue(fieldName, bytes);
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
