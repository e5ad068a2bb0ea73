/*
 * Links BranchPipe to TbFixtureType.BranchPipe, the value the generic marking provider base asks
 * for through this override.
 */
using Prisarix.Piping.Common.Fixture;

namespace Prisarix.Piping.Common.Equipment.MarkableObjectResolvers;

public sealed class BranchPipeMarkObjectProvider : TbFixtureMarkObjectProviderBase<BranchPipe>
{
    protected override TbFixtureType GetVerticalFixtureEnumIdentifier()
    {
        return TbFixtureType.BranchPipe;
    }
}
