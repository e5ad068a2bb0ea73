/*
 * Returns FixtureBaseOptions.UserDbIdType for the DbId type converter on that options page. It
 * yields null until SetFromType has recorded a type.
 */
using System;
using Prisarix.Data.UI;

namespace Prisarix.Piping.Common.Fixture
{
    public class FixtureOptionsDbIdSelector : IObjectTypeSelector
    {
        private readonly FixtureBaseOptions _fixtureBase;

        public FixtureOptionsDbIdSelector(FixtureBaseOptions fixtureBase)
        {
            _fixtureBase = fixtureBase;
        }


        public Type SelectType()
        {
            return _fixtureBase.UserDbIdType;
        }
    }
}
