/*
 * Orders tube configurations for sorting. A configuration with a nonzero DbId comes before one
 * without, unless the one without has a nonzero InsulationDbId and a different SystemId; then
 * names decide. When both DbIds are zero, one with a nonzero InsulationDbId comes first. Every
 * other case is settled by ordinal name comparison, and null arguments throw.
 */
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Prisarix.Piping.Common.WaterSystems;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Pipes
{
	public sealed class PipeTypeComparer : IComparer<IWaterTubeConfiguration>
	{
		public int Compare(IWaterTubeConfiguration config, IWaterTubeConfiguration otherConfig)
		{
			Guard.ThrowIf.Argument.IsNull(config, nameof(config));
			Guard.ThrowIf.Argument.IsNull(otherConfig, nameof(otherConfig));

			// Example: DbId 0 against DbId 5 with the same SystemId returns 1 here, and the
			// mirrored call returns -1.
			if (config.DbId == 0 && otherConfig.DbId != 0)
			{
				if (IsComparedByName(otherConfig, config))
				{
					return string.Compare(config.Name, otherConfig.Name, System.StringComparison.Ordinal);
				}

				return 1;
			}

			if (config.DbId != 0 && otherConfig.DbId == 0)
			{
				if (IsComparedByName(config, otherConfig))
				{
					return string.Compare(config.Name, otherConfig.Name, System.StringComparison.Ordinal);
				}

				return -1;
			}

			if (config.DbId == 0 && otherConfig.DbId == 0)
			{
				return BothDbIdAreEmpty(config, otherConfig);
			}

			return string.Compare(config.Name, otherConfig.Name, System.StringComparison.Ordinal);
		}
		
		/// <summary>
		/// True when the configuration without a DbId has insulation and belongs to another system.
		/// </summary>
		private bool IsComparedByName(IWaterTubeConfiguration configWidthDbId, IWaterTubeConfiguration configDbIdNull)
		{
			if (configDbIdNull.SystemId != configWidthDbId.SystemId
					&& configDbIdNull.InsulationDbId != 0)
				return true;
			return false;
		}
		
		private int BothDbIdAreEmpty(IWaterTubeConfiguration config, IWaterTubeConfiguration otherConfig)
		{
			if (config.InsulationDbId != 0 && otherConfig.InsulationDbId == 0)
			{
				return -1;
			}
			if (otherConfig.InsulationDbId != 0 && config.InsulationDbId == 0)
			{
				return 1;
			}
			return string.Compare(config.Name, otherConfig.Name, System.StringComparison.Ordinal);
		}
	}
}
