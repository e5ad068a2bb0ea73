/*
 * A canal volume record with label, id, size, maximum space, grooming type and a list of cable
 * group numbers, with every property marked for Ugo storage.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.SCS.CableGrooming;

namespace Prisarix.SCS
{
	[UgoType(2094, Text = nameof(ScsCanalVolume), IsVisibleInUgoEditor = false, Version = Version)]
	public class ScsCanalVolume
	{
		public const int Version = 2;

		[UgoProperty]
		public string Label { get; set; }

		[UgoProperty]
		public int Id { get; set; }

		[UgoProperty]
		public double VolumeSize { get; set; }

		[UgoProperty]
		public List<int> PueCableGroups { get; } = new List<int>();

		[UgoProperty]
		public CableGroomingTypeEnum GroomingType { get; set; } = CableGroomingTypeEnum.MULTI_LAYER;

		[UgoProperty]
		public double MaxSpace { get; set; }

		public virtual ScsCanalVolume GetCopy()
		{
			// Every property is copied. The copy fills its own group list, so editing the copy's
			// groups leaves the original unchanged.
			var overloadedVolume = new ScsCanalVolume
			                       {
				                       Label      = Label,
				                       Id         = Id,
				                       VolumeSize = VolumeSize,
				                       MaxSpace   = MaxSpace,
			                       };
			overloadedVolume.PueCableGroups.AddRange(new List<int>(PueCableGroups));
			overloadedVolume.GroomingType = GroomingType;
			return overloadedVolume;
		}
	}
}
