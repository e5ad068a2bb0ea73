/*
 * Turns an Excel cell value into a DbImages data object. The cell text is used as a file name
 * under DirectoryPath, the image is loaded, and a new object is created with its Image and Text
 * fields set. Each cell text maps to the Id of the object created for it, so a repeated name
 * reuses the same object. Every path returns true, and value stays null when there is no DbImages
 * source or the file cannot be opened.
 */
using System.Collections.Generic;
using Prisarix.Data.ExcelImpoter.ImportStrategies.Common;
using Prisarix.Data.Localization;
using static Prisarix.OS;
using Prisarix.Platform.Localization;

namespace Prisarix.Data.ExcelImpoter.ImportStrategies
{
    [ExcelImportStrategy]
    // ReSharper disable once UnusedMember.Global
    internal sealed class ImageImportStrategy : FilesFromFolderImportStrategy
    {
        /// <summary>
        /// Static, so one map from cell text to created object Id is shared by all instances; keys
        /// use the default case-sensitive string comparison.
        /// </summary>
        private static readonly Dictionary<string, int> ImagesCash = new Dictionary<string, int>();

        /// <inheritdoc />
        public override void InitializeStrategy(ColumnDataFieldImportProfile column, IImportProfileBase importProfileBase)
        {
            base.InitializeStrategy(column, importProfileBase);
            // Cleared for each new column setup so Ids cached in an earlier import are not looked
            // up in this run's data source.
            ImagesCash.Clear();
        }

        /// <inheritdoc />
        public override string StrategyName => DataBaseLocalizationDictionary.ПоискИзображений.GetLocalizedString();

        /// <inheritdoc />
        public override string StrategyDescription => DataBaseLocalizationDictionary.ИщетИзображенияВУказаннойПапке.GetLocalizedString();

        /// <inheritdoc />
        public override bool GetValue(IColumnImportStrategyParams strategyParams, out object value)
        {
            value = null;
            string stringValue = strategyParams.ColumnValue;

            var dataSource = strategyParams.GetDataTypedSource(typeof(DbImages));
            if (dataSource == null)
                return true;

            // For example, if two rows both hold the same file name, the first creates an object
            // and caches its Id, and the second gets that existing object through GetDataObject.
            if (ImagesCash.TryGetValue(stringValue, out int imageId))
            {
                value = dataSource.GetDataObject(imageId);
                return true;
            }

            var image = DbFileImageEditor.OpenImage(PathCombiner.Combine(DirectoryPath, stringValue));
            if (image == null)
                return true;
            
            var imageObject = dataSource.AddNewDataObject();
            imageObject.DataType.DataFieldsPrimitive["Image"].SetValue(imageObject, image);
            imageObject.DataType.DataFieldsPrimitive["Text"].SetValue(imageObject, stringValue);

            value = imageObject;
            
            // Cached only after the object exists, so a file that failed to open is tried again on
            // the next row with the same text.
            ImagesCash.Add(stringValue, imageObject.Id);

            return true;
        }
    }
}
