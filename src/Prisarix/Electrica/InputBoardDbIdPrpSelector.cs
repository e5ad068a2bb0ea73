/*
 * Supplies the object type selector with the record type of an ElInputBoard, read from the board's
 * DbIdPrpType on each call.
 */
using System;
using Prisarix.Data.UI;

namespace Prisarix.Electrica
{
    public class InputBoardDbIdPrpSelector : IObjectTypeSelector
    {
        private readonly ElInputBoard _inputBoard;

        public InputBoardDbIdPrpSelector(ElInputBoard inputBoard)
        {
            _inputBoard = inputBoard;
        }

        #region IObjectTypeSelector Members

        public Type SelectType()
        {
            return _inputBoard.DbIdPrpType;
        }

        #endregion
    }
}
