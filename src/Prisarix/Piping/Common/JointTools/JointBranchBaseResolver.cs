/*
 * Base class for the branch resolvers. It finds the configuration system item for a set of
 * branches from the short name of the first branch whose segment belongs to a known water system.
 */
namespace Prisarix.Piping.Common.JointTools
{
    using Prisarix.Piping.Common.Ifaces;
    using System.Collections.Generic;
    using Utils;
    using JointTools.ConfigModel;

    public class JointBranchBaseResolver
    {
        private readonly IWaterSystemService _systemService;

        protected JointBranchBaseResolver(IWaterSystemService systemService)
        {
            Guard.ThrowIf.Argument.IsNull(systemService, "systemService");

            _systemService = systemService;
        }

        protected IPipeJointsSystemItem GetSystem(IReadOnlyList<IPipeBranch> branches, IJointModel model)
        {
            Guard.ThrowIf.Argument.IsNull(model, "model");

            Guard.ThrowIf.Argument.IsNull(branches, "branches");

            // When no branch has a known system, GetSystemItem receives "-".
            return model.GetSystemItem(GetFirstSystemName(branches));
        }

        private string GetFirstSystemName(IReadOnlyList<IPipeBranch> branches)
        {
            // Branches are checked in list order, so the first branch with a known system decides.
            // Most resolvers pass their sorted list here.
            foreach (var branch in branches)
            {
                if (!_systemService.IsSystemId(branch.Segment.SystemId))
                    continue;

                var systemBaseSettings = _systemService.GetSystem(branch.Segment.SystemId);

                // A known id whose settings are null is skipped like an unknown id. A null short
                // name falls back to "-".
                if (systemBaseSettings != null)
                    return systemBaseSettings.ShortSystemName ?? "-";
            }

            return "-";
        }
    }
}
