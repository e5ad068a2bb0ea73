/*
 * Binds the base provider to FireControllerFixture; vertical fixtures match on
 * TbFixtureType.FireControllerFixture.
 */
using Prisarix.Piping.Common.Fixture;

namespace Prisarix.Piping.Common.Equipment.MarkableObjectResolvers
{
    public sealed class FireControllerFixtureMarkObjectProvider : TbFixtureMarkObjectProviderBase<FireControllerFixture>
    {
        protected override TbFixtureType GetVerticalFixtureEnumIdentifier() => TbFixtureType.FireControllerFixture;
    }
}
