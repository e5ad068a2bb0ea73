/*
 * Binds the base provider to VibrationCompensator; vertical fixtures match on
 * TbFixtureType.VibrationCompensator.
 */
using Prisarix.Piping.Common.Fixture;

namespace Prisarix.Piping.Common.Equipment.MarkableObjectResolvers
{
    public sealed class VibrationCompensatorMarkObjectProvider : TbFixtureMarkObjectProviderBase<VibrationCompensator>
    {
        protected override TbFixtureType GetVerticalFixtureEnumIdentifier() => TbFixtureType.VibrationCompensator;
    }
}
