/*
 * Visibility filter bound to one fixture: Visible is false exactly when that fixture is a Sump.
 * The constructor rejects a null fixture.
 */
using Prisarix.Kit.Reflection;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Fixture
{
    public sealed class SumpFilter : IFilterPropertyProvider
    {
        private readonly TbFixtureBase _fixtureBase;

        public SumpFilter(TbFixtureBase fixtureBase)
        {
            Guard.ThrowIf.Argument.IsNull(fixtureBase, nameof(fixtureBase));
            _fixtureBase = fixtureBase;
        }

        public bool Visible => !(_fixtureBase is Sump);
    }
}
