/*
 * Converts panel records of a data source into board records. For each data object holding a
 * DbElPanel, it adds a new DbElBoard to the DbElBoard typed source, copies the panel's fields and
 * children onto it, saves it, and removes the panel object. Objects of other types are left in
 * place. The run is wrapped in BeginUpdateTypedSources/EndUpdateTypedSources and reported through
 * a progress shower. Each old panel DbId is recorded against its new board DbId in the shared
 * OldBoardIdCashe dictionary under the key typeof(DbElPanel).
 */
using System.Collections.Generic;
using Prisarix.Common.Extensions;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.DbConverters;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.ObjectLib.ESN.Db.Panel;
using DbBoardConverter = Prisarix.ObjectLib.ESN.Db.DbConverters.DbBoardConverter;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    [System.Obsolete]
    internal sealed class DbElPanelBoardShellBanConverter : IDbConverter
    {
        public void Convert(IDataTypedSource dataTypedSource)
        {
            // The map is reset on every call, even when there is nothing to convert, so the
            // DbElPanel entry holds only pairs from this run. Dictionary.Add in CreateNewBoard
            // throws if the same panel DbId is recorded twice.
            DbBoardConverter.DbShellBanR3Converter.OldBoardIdCashe[typeof(DbElPanel)] = new Dictionary<int, int>();

            if (dataTypedSource.DataObjects.Count == 0)
                return;

            // The board typed source is looked up once here and handed to CreateNewBoard for every
            // panel.
            var boardTable = dataTypedSource.DataSource.DataTypedSources[typeof(DbElBoard)];

            var progressShower = CwPlatform.ResolveNotNull<IProgressShowerFactory>().CreateInstance(
                string.Format(LocalizationManager.Localize(ElsLocalizationDictionary.ConvertPanelBoards), dataTypedSource.Text),
                dataTypedSource.DataObjects.Count);

            // Begin and End bracket the whole conversion, so the data source receives the board
            // additions and panel removals as one update.
            dataTypedSource.DataSource.BeginUpdateTypedSources();

            progressShower.Start(
                state =>
                {
                    state.ProgressHeaderText = string.Format(LocalizationManager.Localize(ElsLocalizationDictionary.ConvertPanelBoards), dataTypedSource.Text);

                    var dataObjs = new List<IDataObject>();
                    // The loop iterates a copy, so RemoveDataObject can shrink DataObjects inside
                    // the loop without disturbing the enumeration.
                    dataObjs.AddRange(dataTypedSource.DataObjects);

                    var n = 0;
                    var count = dataObjs.Count;

                    foreach (var serDataObject in dataObjs)
                    {
                        state.ProgressText = serDataObject.Text;

                        if (serDataObject.Object is DbElPanel panelBoardObj)
                        {
                            CreateNewBoard(panelBoardObj, boardTable);

                            dataTypedSource.RemoveDataObject(serDataObject);

                            n++;
                            // n counts converted panels and count counts all objects in the copy.
                            // For example, the third panel among 4 objects gives (3 / 4) * 100 =
                            // 75.
                            state.ProgressValue = (int)(((double)n / count) * 100);
                        }
                    }
                });

            dataTypedSource.DataSource.EndUpdateTypedSources();
        }

        private void CreateNewBoard(DbElPanel panelBoard, IDataTypedSource boardTable)
        {
            // The new record is created inside the board table, and its Object is then taken as a
            // DbElBoard to receive the panel's values.
            var newBoardObj = boardTable.AddNewDataObject();
            
            var newBoard = newBoardObj.Object as DbElBoard;

            SetParams(newBoard, panelBoard);

            // Each child of the panel is added to the new board's Children before the board is
            // saved, so the saved board carries them.
            foreach (IItem child in panelBoard.Children)
            {
                newBoard.Children.Add(child);
            }
            
            newBoardObj.SaveObject(newBoard);

            // The mapping is written after SaveObject. It is keyed by the panel's DbId and stores
            // the new board's DbId.
            DbBoardConverter.DbShellBanR3Converter.OldBoardIdCashe[typeof(DbElPanel)].Add(panelBoard.DbId, newBoard.DbId);
        }

        private void SetParams(DbElBoard newBoard, DbElPanel panelBoard)
        {
            // Category and structure type are the same for every converted board: the localized
            // PanelBoards label and GANGED. All other fields are copied one-to-one from the panel.
            newBoard.UserCategory = LocalizationManager.Localize(ElsLocalizationDictionary.PanelBoards);
            newBoard.StructureType = BoardStructureType.GANGED;

            newBoard.DbName = panelBoard.DbName;
            newBoard.DbSeries = panelBoard.DbSeries;

            newBoard.DbDescription = panelBoard.DbDescription;
            newBoard.DbSpecDescription = panelBoard.DbSpecDescription;

            newBoard.DbDocument = panelBoard.DbDocument;

            newBoard.Manufacturer = panelBoard.Manufacturer;
            newBoard.DbCode = panelBoard.DbCode;
            newBoard.DbImageRef = panelBoard.DbImageRef;

            newBoard.DbVoltage = panelBoard.DbVoltage;
            newBoard.DbInom = panelBoard.DbInom;

            newBoard.ShockIkz = panelBoard.ShockIkz;
            newBoard.CableLeadIn = panelBoard.CableLeadIn;

            newBoard.DbSafeDegree = panelBoard.DbSafeDegree;
            newBoard.DbClimate = panelBoard.DbClimate;
            newBoard.Mass = panelBoard.Mass;

            newBoard.DbHeight = panelBoard.DbHeight;
            newBoard.DbWidth = panelBoard.DbWidth;
            newBoard.DbDepth = panelBoard.DbDepth;
        }

        public int PriorityLevel => 3;
    }
}
