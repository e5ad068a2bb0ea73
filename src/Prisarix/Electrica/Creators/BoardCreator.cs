/*
 * Fills in a newly created ElBoard; other objects pass through untouched. The board always gets
 * the localized Title_BoardNone title, and a board without a database reference stops there.
 * Otherwise the resolved IDbElFiderCraetor inserts the fiders listed by the board's database kit.
 * Spec-expansion defaults are then applied from the database record, groups are renumbered and the
 * board is saved. Fiders are inserted before renumbering so that the new fiders are numbered too.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Data;
using Prisarix.Electrica.Creators;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Equipment.Boards;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.Electrica.Creators
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    public sealed class BoardCreator : IDeviceCreator
    {
        /// <summary>
        /// Создает зависимости устройства внутри аксесса чертежа.
        /// </summary>
        /// <param name="obj"></param>
        public void Create(IAcadObject obj)
        {
            var board = obj as ElBoard;
            if (board == null)
            {
                return;
            }

            board.TitleName = ElsLocalizationDictionary.Title_BoardNone.GetLocalizedString();

            if (board.IsEmptyDbRef())
            {
                return;
            }

            CwPlatform.ResolveNotNull<IDbElFiderCraetor>().InsertFiders(board, ((DbObjectKitFiderListProvider)board.Db).FiderList);

            if (board.Db != null)
                SetDefParams(board);
            //перенумеровываем автоматически созданные фидера
            board.RenumberGroups(string.Empty);
            board.Save();
        }

        private void SetDefParams(ElBoard board)
        {
            // A single-line diagram structure always expands in the specification for information,
            // whatever the board type; other structures go by board type.
            if (board.Db.StructureType == BoardStructureType.SINGLE_LINE_DIAGRAM)
            {
                board.ExpandInSpec = true;
                board.PurposeExpandInSpec = BoardPurposeExpandInSpec.FOR_INFORMATION;
            }
            else
            {
                // Board types not listed here leave both spec settings as they were; bypass and
                // multifunctional complex case change only ExpandInSpec and keep the previous
                // purpose.
                switch (board.Db.BoardType)
                {
                    case BoardType.BYPASS:
                        board.ExpandInSpec = false;
                        break;
                    case BoardType.DISTRIBUTION_BOARD:
                        board.ExpandInSpec = true;
                        board.PurposeExpandInSpec = BoardPurposeExpandInSpec.FOR_ORDER;
                        break;
                    case BoardType.MULTIFUNCTIONAL_COMPLEX_CASE:
                        board.ExpandInSpec = false;
                        break;
                }
            }
        }
    }
}
