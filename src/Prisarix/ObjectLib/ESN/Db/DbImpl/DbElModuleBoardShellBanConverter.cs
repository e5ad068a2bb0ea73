/*
 * Converts each module-board record in a typed source into a new board record in the DbElBoard
 * table of the same data source, then removes the module-board record. Convert resets a shared map
 * under the DbElModuleBoard key and opens a batch update on the data source. It then runs the
 * conversion loop inside a progress shower. CreateNewBoard adds and saves each new board and
 * records the old-to-new DbId pair in that map. SetParams copies the fields, and SetSizes chooses
 * which size fields to fill from the installation type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl;

[Obsolete]
[SuppressMessage("ReSharper", "InconsistentNaming")]
[SuppressMessage("ReSharper", "RedundantNameQualifier")]
internal sealed class DbElModuleBoardShellBanConverter : IDbConverter
{
    /// <summary>
    /// The map is reset before the empty check, so even a source with no objects leaves a fresh,
    /// empty entry for DbElModuleBoard instead of pairs from an earlier run.
    /// </summary>
    public void Convert(IDataTypedSource dataTypedSource)
    {
        DbConverters.DbBoardConverter.DbShellBanR3Converter.OldBoardIdCashe[typeof(DbElModuleBoard)] = new();
        // An empty source returns before any progress shower is created or any update is opened.
        if (dataTypedSource.DataObjects.Count == 0)
            return;
        // New boards go into the DbElBoard typed source of the same data source that holds the
        // module boards.
        var boardTable = dataTypedSource.DataSource.DataTypedSources[typeof(DbElBoard)];
        var progressShower = CwPlatform.ResolveNotNull<IProgressShowerFactory>()
            .CreateInstance(
                string.Format(
                    LocalizationManager.Localize(ElsLocalizationDictionary.ConvertModuleBoards),
                    dataTypedSource.Text),
                dataTypedSource.DataObjects.Count);
        // Begin and End bracket the progress run, so the board additions and the module-board
        // removals happen inside one update of the typed sources; EndUpdateTypedSources runs after
        // Start returns.
        dataTypedSource.DataSource.BeginUpdateTypedSources();
        progressShower.Start(
                        state =>
                        {
                            state.ProgressHeaderText = string.Format(LocalizationManager.Localize(ElsLocalizationDictionary.ConvertModuleBoards), dataTypedSource.Text);
                            // Iterates over a copy because RemoveDataObject below removes from the
                            // source's own collection, which must not change while it is being
                            // enumerated.
                            List<IDataObject> dataObjects = [];
                            dataObjects.AddRange(dataTypedSource.DataObjects);
                            int i = 0;
                            var boardCount = dataObjects.Count;
                            foreach (var dataObject in dataObjects)
                            {
                                state.ProgressText = dataObject.Text;
                                var moduleBoard = dataObject.Object as DbElModuleBoard;
                                // Objects whose payload is not a DbElModuleBoard stay in the
                                // source and do not advance the counter.
                                if (moduleBoard != null)
                                {
                                    CreateNewBoard(moduleBoard, boardTable);
                                    dataTypedSource.RemoveDataObject(dataObject);
                                    i++;
                                    // Gives the percentage of all objects, counting only the
                                    // converted ones. With 4 objects, the third conversion gives
                                    // (3 / 4) * 100 = 75. If one of the 4 is skipped, the bar ends
                                    // at 75, not 100.
                                    state.ProgressValue = (int)(((double)i / (double)boardCount) * 100);
                                }
                            }
                        });
                    dataTypedSource.DataSource.EndUpdateTypedSources();
    }

    private void CreateNewBoard(DbElModuleBoard moduleBoard, IDataTypedSource boardTable)
    {
        var dataObject = boardTable.AddNewDataObject();
        var newBoard = dataObject.Object as DbElBoard;
        SetParams(newBoard, moduleBoard);
        dataObject.SaveObject(newBoard);
        // Maps the module board's DbId to the new board's DbId, and the new DbId is read after
        // SaveObject. Later code that reads this map under the DbElModuleBoard key gets the
        // replacement id for each old id.
        DbConverters.DbBoardConverter.DbShellBanR3Converter.OldBoardIdCashe[typeof(DbElModuleBoard)].Add(moduleBoard.DbId,
                                                                                                          newBoard.DbId);
    }

    private void SetParams(DbElBoard? newBoard, DbElModuleBoard moduleBoard)
    {
        // Three values are fixed rather than copied: the user category is the localized
        // module-boards label, the structure type is NOT_GANGED, and BoardType (set below) is
        // MODULAR. The other fields are copied one by one from the module board.
        newBoard.UserCategory = LocalizationManager.Localize(ElsLocalizationDictionary.ModuleBoards);
        newBoard.StructureType = ElsEnums.BoardStructureType.NOT_GANGED;
        newBoard.DbName = moduleBoard.DbName;
        newBoard.DbSeries = moduleBoard.DbSeries;
        newBoard.DbDescription = moduleBoard.DbDescription;
        newBoard.DbSpecDescription = moduleBoard.DbSpecDescription;
        newBoard.DbClassificatorCode = moduleBoard.DbClassificatorCode;
        newBoard.DbDocument = moduleBoard.DbDocument;
        newBoard.Manufacturer = moduleBoard.Manufacturer;
        newBoard.Url = moduleBoard.Url;
        newBoard.DbCode = moduleBoard.DbCode;
        newBoard.DbImageRef = moduleBoard.DbImageRef;
        newBoard.DbVoltage = moduleBoard.DbVoltage;
        newBoard.DbInom = moduleBoard.DbInom;
        newBoard.ShockIkz = moduleBoard.ShockIkz;
        newBoard.BoardType = ElsEnums.BoardType.MODULAR;
        newBoard.DbInstType = moduleBoard.DbInstType;
        newBoard.CableLeadIn = moduleBoard.CableLeadIn;
        newBoard.DbSafeDegree = moduleBoard.DbSafeDegree;
        newBoard.DbClimate = moduleBoard.DbClimate;
        newBoard.IsExplosionSafe = moduleBoard.IsExplosionSafe;
        newBoard.ExplodeLevel = moduleBoard.ExplodeLevel;
        newBoard.Mass = moduleBoard.Mass;
        newBoard.RowCount = moduleBoard.RowCount;
        newBoard.ModuleCountInRow = moduleBoard.ModuleCountInRow;
        SetSizes(newBoard, moduleBoard);
    }

    private void SetSizes(DbElBoard newBoard, DbElModuleBoard moduleBoard)
    {
        // A box that is not flush-mounted fills the ordinary size fields. An INST_FLUSH box puts
        // the same three numbers into the flushed fields instead and leaves the ordinary ones at
        // the new board's defaults.
        if (moduleBoard.DbInstType != ElsEnums.InstBoxEnum.INST_FLUSH)
        {
            newBoard.DbHeight = moduleBoard.DbHeight;
            newBoard.DbWidth = moduleBoard.DbWidth;
            newBoard.DbDepth = moduleBoard.DbDepth;
        }
        else
        {
            newBoard.DbFlushedHeight = moduleBoard.DbHeight;
            newBoard.DbFlushedWidth = moduleBoard.DbWidth;
            newBoard.DbFlushedDepth = moduleBoard.DbDepth;
        }
    }

    /// <summary>
    /// Fixed at 2, while DbPanelConverter reports 0.
    /// </summary>
    public int PriorityLevel
    {
        get
        {
            return 2;
        }
    }
}
