/*
 * Binds the base provider to Tap; vertical fixtures match on TbFixtureType.Tap.
 */
using Prisarix.Piping.Common.Fixture;

namespace Prisarix.Piping.Common.Equipment.MarkableObjectResolvers
{
    public sealed class TapMarkObjectProvider : TbFixtureMarkObjectProviderBase<Tap>
    {
        protected override TbFixtureType GetVerticalFixtureEnumIdentifier() => TbFixtureType.Tap;
    }
}
