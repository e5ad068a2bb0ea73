/*
 * Supplies an object type by returning the given provider's DbIdType, which is read again on every
 * SelectType call rather than cached.
 */
using Prisarix.Data.UI;
using System;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets
{
    public class FiderGadgetDbIdSelector : IObjectTypeSelector
    {
        private readonly DbObjectProvider _fiderGadget;

        public FiderGadgetDbIdSelector(DbObjectProvider fiderGadget)
        {
            _fiderGadget = fiderGadget;
        }

        #region IObjectTypeSelector

        public Type SelectType() => _fiderGadget.DbIdType;

        #endregion
    }
}
