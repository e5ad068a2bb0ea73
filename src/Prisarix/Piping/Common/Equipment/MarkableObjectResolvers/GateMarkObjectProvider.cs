/*
 * Gate objects match directly; vertical pipe fixtures match on TbFixtureType.Bolt.
 */
using Prisarix.Piping.Common.Fixture;

namespace Prisarix.Piping.Common.Equipment.MarkableObjectResolvers
{
    public sealed class GateMarkObjectProvider : TbFixtureMarkObjectProviderBase<Gate>
    {
        protected override TbFixtureType GetVerticalFixtureEnumIdentifier() => TbFixtureType.Bolt;
    }
}
