/*
 * Binds the base provider to Valve; vertical fixtures match on TbFixtureType.Valve.
 */
using Prisarix.Piping.Common.Fixture;

namespace Prisarix.Piping.Common.Equipment.MarkableObjectResolvers
{
    public sealed class ValveMarkObjectProvider : TbFixtureMarkObjectProviderBase<Valve>
    {
        protected override TbFixtureType GetVerticalFixtureEnumIdentifier() => TbFixtureType.Valve;
    }
}
