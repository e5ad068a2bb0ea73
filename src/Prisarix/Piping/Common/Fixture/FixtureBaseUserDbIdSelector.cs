/*
 * Gives the database-id editor its object type by reading UserDbIdType from the fixture passed in
 * at construction. The value is read on every SelectType call, and a null fixture is not checked.
 */
using System;
using Prisarix.Data.UI;

namespace Prisarix.Piping.Common.Fixture
{

    /// <summary>
    /// Выбор типа объекта базы данных
    /// для арматуры системы.
    /// </summary>
    public class FixtureBaseUserDbIdSelector : IObjectTypeSelector
    {
        private readonly TbFixtureBase _regulationFixtureBase;

        public FixtureBaseUserDbIdSelector(TbFixtureBase regulationFixtureBase)
        {
            _regulationFixtureBase = regulationFixtureBase;
        }


        public Type SelectType()
        {
            return _regulationFixtureBase.UserDbIdType;
        }
    }
}
