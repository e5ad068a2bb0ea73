/*
 * Implements IObjectTypeSelector: each SelectType call returns the DbUtilityIdType of the ElFider
 * passed to the constructor, read at call time.
 */
using System;
using Prisarix.Data.UI;

namespace Prisarix.Electrica
{
    public class ElFiderDbUtilityIdSelector : IObjectTypeSelector
    {
        private readonly ElFider _fider;

        public ElFiderDbUtilityIdSelector(ElFider fider)
        {
            _fider = fider;
        }

        public Type SelectType()
        {
            return _fider.DbUtilityIdType;
        }
    }
}
