/*
 * Binds the base provider to HeadRegulator; vertical fixtures match on
 * TbFixtureType.HeadRegulator.
 */
using Prisarix.Piping.Common.Fixture;

namespace Prisarix.Piping.Common.Equipment.MarkableObjectResolvers
{
    public sealed class HeadRegulatorMarkObjectProvider : TbFixtureMarkObjectProviderBase<HeadRegulator>
    {
        protected override TbFixtureType GetVerticalFixtureEnumIdentifier() => TbFixtureType.HeadRegulator;
    }
}
