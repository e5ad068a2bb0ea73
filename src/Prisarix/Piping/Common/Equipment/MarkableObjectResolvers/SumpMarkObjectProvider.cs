/*
 * Binds the base provider to Sump; vertical fixtures match on TbFixtureType.Sump.
 */
using Prisarix.Piping.Common.Fixture;

namespace Prisarix.Piping.Common.Equipment.MarkableObjectResolvers
{
    public sealed class SumpMarkObjectProvider : TbFixtureMarkObjectProviderBase<Sump>
    {
        protected override TbFixtureType GetVerticalFixtureEnumIdentifier() => TbFixtureType.Sump;
    }
}
