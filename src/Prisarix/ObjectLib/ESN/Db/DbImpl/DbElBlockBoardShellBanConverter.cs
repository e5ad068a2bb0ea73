/*
 * Converts obsolete block-board records into board records. Convert resets the old-to-new id map
 * for DbElBlockBoard held on DbShellBanR3Converter. For a non-empty source, it then runs a
 * progress task that makes one DbElBoard per block board through CreateNewBoard and SetParams,
 * records the id pair, and removes the old record. The whole pass runs between
 * BeginUpdateTypedSources and EndUpdateTypedSources.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.DbConverters.DbBoardConverter;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// Конвертер объектов типа <see cref="DbElBlockBoard"/> для переноса их в базу плат
    /// </summary>
    // ReSharper disable once InconsistentNaming
    [System.Obsolete]
    internal sealed class DbElBlockBoardShellBanConverter : IDbConverter
    {
        /// <summary>
        /// The map is replaced before the emptiness check, so after each call it exists and holds
        /// only this pass's pairs; an empty source returns with the map empty.
        /// </summary>
        public void Convert(IDataTypedSource dataTypedSource)
        {
            DbShellBanR3Converter.OldBoardIdCashe[typeof(DbElBlockBoard)] = new Dictionary<int, int>();

            if (dataTypedSource.DataObjects.Count == 0)
                return;

            IDataTypedSource boardTable = dataTypedSource.DataSource.DataTypedSources[typeof(DbElBoard)];

            IProgressShower progressShower = CwPlatform.ResolveNotNull<IProgressShowerFactory>().CreateInstance(string.Format(LocalizationManager.Localize<ElsLocalizationDictionary>(ElsLocalizationDictionary.ConvertBlockBoards), dataTypedSource.Text), dataTypedSource.DataObjects.Count);
            dataTypedSource.DataSource.BeginUpdateTypedSources();
            progressShower.Start((state) =>
            {
                state.ProgressHeaderText = string.Format(LocalizationManager.Localize<ElsLocalizationDictionary>(ElsLocalizationDictionary.ConvertBlockBoards), dataTypedSource.Text);

                // Walks a copy, so the removals made inside the loop do not change the sequence
                // being enumerated.
                List<IDataObject> objects = new List<IDataObject>();
                objects.AddRange(dataTypedSource.DataObjects);
                int counter = 0;
                int max = objects.Count;
                foreach (IDataObject dataObject in objects)
                {
                    state.ProgressText = dataObject.Text;
                    DbElBlockBoard dbObject = dataObject.Object as DbElBlockBoard;
                    if (dbObject != null)
                    {
                        CreateNewBoard(dbObject, boardTable);
                        dataTypedSource.RemoveDataObject(dataObject);
                        counter++;
                        // For example, with 4 records the third conversion gives (int)(3.0 / 4 *
                        // 100) = 75. The double cast avoids integer division, and max is above
                        // zero because empty sources returned earlier.
                        state.ProgressValue = (int)((double)counter / max * 100);

                    }
                }
            });
            dataTypedSource.DataSource.EndUpdateTypedSources();
        }

        /// <summary>
        /// Adds, fills and saves the new board, then maps the old DbId to the new one;
        /// Dictionary.Add throws if an old id repeats within a pass.
        /// </summary>
        private void CreateNewBoard(DbElBlockBoard blockBoard, IDataTypedSource boardTable)
        {
            IDataObject dataObject = boardTable.AddNewDataObject();
            DbElBoard dbObject = dataObject.Object as DbElBoard;
            SetParams(dbObject, blockBoard);
            dataObject.SaveObject(dbObject);

            DbShellBanR3Converter.OldBoardIdCashe[typeof(DbElBlockBoard)].Add(blockBoard.DbId, dbObject.DbId);
        }

        /// <summary>
        /// Fixes the user category to the localized conversion caption, the structure to NOT_GANGED
        /// and the type to UNIVERSAL. DbClassificatorCode, Url, DbInom, ShockIkz, DbVoltage and the
        /// mount sizes are not carried over.
        /// </summary>
        private void SetParams(DbElBoard newBoard, DbElBlockBoard blockBoard)
        {
            newBoard.UserCategory = LocalizationManager.Localize<ElsLocalizationDictionary>(ElsLocalizationDictionary.ConvertBlockBoards);
            newBoard.StructureType = BoardStructureType.NOT_GANGED;
            newBoard.DbName = blockBoard.DbName;
            newBoard.DbSeries = blockBoard.DbSeries;
            newBoard.DbDescription = blockBoard.DbDescription;
            newBoard.DbSpecDescription = blockBoard.DbSpecDescription;
            newBoard.DbDocument = blockBoard.DbDocument;
            newBoard.Manufacturer = blockBoard.Manufacturer;
            newBoard.DbCode = blockBoard.DbCode;
            newBoard.DbImageRef = blockBoard.DbImageRef;
            newBoard.BoardType = BoardType.UNIVERSAL;
            newBoard.CableLeadIn = blockBoard.CableLeadIn;
            newBoard.DbSafeDegree = blockBoard.DbSafeDegree;
            newBoard.DbClimate = blockBoard.DbClimate;
            newBoard.IsExplosionSafe = blockBoard.IsExplosionSafe;
            newBoard.ExplodeLevel = blockBoard.ExplodeLevel;
            newBoard.Mass = blockBoard.Mass;
            newBoard.DbHeight = blockBoard.DbHeight;
            newBoard.DbWidth = blockBoard.DbWidth;
            newBoard.DbDepth = blockBoard.DbDepth;
        }

        public int PriorityLevel
        {
            get { return 2; }
        }
    }
}
