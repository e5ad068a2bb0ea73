/*
 * Column import strategy for the spreadsheet importer that turns a cell value into a DbGraphic
 * data object. The value is a file path relative to the strategy's DirectoryPath; the file is
 * loaded through IDbGraphicImporter, stored in a new data object and remembered by cell text.
 * InitializeStrategy must run before an import, because it clears the shared cache so ids from an
 * earlier import are not reused.
 */
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.Data.ExcelImpoter;
using Prisarix.Data.ExcelImpoter.ImportStrategies;
using Prisarix.Data.ExcelImpoter.ImportStrategies.Common;
using Prisarix.Data.Localization;
using Prisarix.Graphic.Interfaces;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.Graphic.Db
{
    [ExcelImportStrategy]
    public sealed class GraphicImportStrategy : FilesFromFolderImportStrategy
    {
        #region Fields

        /// <summary>
        /// Cash for imported graphics.            
        /// </summary>        
        private static readonly Dictionary<string, int> GraphicsCash = new Dictionary<string, int>(); 
                
        /// <summary>
        /// DbGraohic importer.
        /// </summary>        
        private readonly IDbGraphicImporter _dbGraphicImporter;

        #endregion

        #region Constructors and Destructors
        
        /// <summary>
        /// Parameterless form resolves the importer from the platform container.
        /// </summary>
        public GraphicImportStrategy()
            : this(CwPlatform.ResolveNotNull<IDbGraphicImporter>())
        {            
        }

        public GraphicImportStrategy(IDbGraphicImporter dbGraphicImporter)
        {
            _dbGraphicImporter = dbGraphicImporter;
        }

        #endregion
        
        public override string StrategyName => DataBaseLocalizationDictionary.ImportDbGraphicsStrategyName.GetLocalizedString();
        
        public override string StrategyDescription => DataBaseLocalizationDictionary.ImportDbGraphicsStrategyDescription.GetLocalizedString();

        public override void InitializeStrategy(ColumnDataFieldImportProfile column, IImportProfileBase importProfileBase)
        {
            base.InitializeStrategy(column, importProfileBase);

            GraphicsCash.Clear();
        }

        /// <inheritdoc />
        public override bool GetValue(IColumnImportStrategyParams strategyParams, out object value)
        {
            value = null;

            var columnValue = strategyParams.ColumnValue;
            var dataTypeSource = strategyParams.GetDataTypedSource(typeof (DbGraphic));
            if (dataTypeSource == null)
            {
                return true;
            }

            if (GraphicsCash.TryGetValue(columnValue, out var dataObjectId))
            {
                value = dataTypeSource.GetDataObject(dataObjectId);
                return true;
            }

            var sourceFullPath = PathCombiner.Combine(DirectoryPath, columnValue);
            if (string.IsNullOrEmpty(sourceFullPath))
            {
                return true;
            }            

            var graphicView = _dbGraphicImporter.ImportFromFile(sourceFullPath);
            if (graphicView == null)
            {
                // No file
                return true;
            }

            // The object is added to the table before the type check, so it is added and cached
            // even when its Object is not an IDbGraphic.
            var newDataObject = dataTypeSource.AddNewDataObject();            
            if (newDataObject.Object is IDbGraphic dbGraphic)
            {
                dbGraphic.GraphicView = graphicView;
                // The raw cell text becomes the graphic's name and is also the cache key.
                dbGraphic.DbName = columnValue;
                newDataObject.SaveObject(dbGraphic);
            }

            value = newDataObject;
            GraphicsCash.Add(columnValue, newDataObject.Id);
            return true;
        }
    }
}
