/*
 * Describes one space of a canal, with its label, size, separator settings and grooming type, and
 * also holds a cached fill result: physical tube index, cable count, used space and fill percent.
 * SetCalculatedFill stores a result and reports whether anything changed. ResetCalculatedFill
 * returns the result to its defaults, and FindPhysicalTube finds a space by its cached tube index.
 * Equality, hashing and GetCopy use only the descriptive properties, so fill results neither
 * affect equality nor carry over to copies.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.SCS.CableGrooming;

namespace Prisarix.SCS
{
	[UgoType(2096, Text = nameof(ScsCanalSpace), IsVisibleInUgoEditor = false, Version = Version)]
	public class ScsCanalSpace : IEquatable<ScsCanalSpace>
	{
		/// <summary>
		/// Tolerance used by SetCalculatedFill when comparing used space and fill percent, so tiny
		/// floating differences from a recalculation do not count as a change.
		/// </summary>
		private const double ResultEpsilon = 1e-9;

		public const int Version = 2;

		[UgoProperty]
		public string Label { get; set; }

		[UgoProperty]
		public double VolumeSize { get; set; }

		[UgoProperty]
		public bool IsSeparators { get; set; } = true;

		[UgoProperty]
		public int SeparatorCount { get; set; }

		[UgoProperty]
		public CableGroomingTypeEnum GroomingType { get; set; } = CableGroomingTypeEnum.MULTI_LAYER;

		/// <summary>
		/// -1 means no physical tube is assigned; FindPhysicalTube never matches a negative index.
		/// </summary>
		[UgoProperty(DefValue = -1)]
		public int PhysicalTubeIndex { get; set; } = -1;

		[UgoProperty(DefValue = false)]
		public bool HasCalculatedFill { get; set; }

		[UgoProperty(DefValue = 0)]
		public int CablesCount { get; set; }

		[UgoProperty(DefValue = 0.0)]
		public double UsedSpace { get; set; }

		[UgoProperty(DefValue = 0.0)]
		public double FillPercent { get; set; }

		/// <summary>
		/// Copies only the descriptive properties, so the copy starts with no calculated fill and
		/// tube index -1.
		/// </summary>
		public virtual ScsCanalSpace GetCopy()
		{
			return new ScsCanalSpace
			{
				Label          = Label,
				VolumeSize     = VolumeSize,
				GroomingType   = GroomingType,
				IsSeparators   = IsSeparators,
				SeparatorCount = SeparatorCount,
			};
		}

		public void ResetCalculatedFill()
		{
			PhysicalTubeIndex = -1;
			HasCalculatedFill = false;
			CablesCount = 0;
			UsedSpace = 0;
			FillPercent = 0;
		}

		/// <summary>
		/// Returns false only when a fill is already stored and every value matches, with doubles
		/// equal within 1e-9. For example, stored 3 cables and 12.5 used, then the same call with
		/// 12.5000000001 returns false. Because HasCalculatedFill must be true, the first call
		/// after a reset returns true even if the values equal the defaults.
		/// </summary>
		public bool SetCalculatedFill(int physicalTubeIndex, int cablesCount, double usedSpace, double fillPercent)
		{
			if (PhysicalTubeIndex == physicalTubeIndex &&
				HasCalculatedFill &&
				CablesCount == cablesCount &&
				UsedSpace.EqualsWithEpsilon(usedSpace, ResultEpsilon) &&
				FillPercent.EqualsWithEpsilon(fillPercent, ResultEpsilon))
			{
				return false;
			}

			PhysicalTubeIndex = physicalTubeIndex;
			HasCalculatedFill = true;
			CablesCount = cablesCount;
			UsedSpace = usedSpace;
			FillPercent = fillPercent;
			return true;
		}

		/// <summary>
		/// Returns the first space with the given index, or null for a negative index or no match.
		/// </summary>
		public static ScsCanalSpace FindPhysicalTube(IReadOnlyList<ScsCanalSpace> spaces, int physicalTubeIndex)
		{
			Guard.ThrowIf.Argument.IsNull(spaces, nameof(spaces));
			if (physicalTubeIndex < 0)
			{
				return null;
			}

			foreach (var space in spaces)
			{
				if (space.PhysicalTubeIndex == physicalTubeIndex)
				{
					return space;
				}
			}

			return null;
		}

		/// <summary>
		/// Copies the partition flag and the label from the grooming item.
		/// </summary>
		public void SetData(GroomingSpaceItem itemSpace)
		{
			IsSeparators = itemSpace.IsHavePartitions;
			Label = itemSpace.SpaceLabel;
		}

		public void SetLabel(GroomingSpaceItem itemSpace)
		{
			Guard.ThrowIf.Argument.IsNull(itemSpace, nameof(itemSpace));
			Label = itemSpace.SpaceLabel;
		}

		/// <summary>
		/// Writes back only the partition flag; the label is not written to the item.
		/// </summary>
		public void GetData(GroomingSpaceItem itemSpace)
		{
			itemSpace.IsHavePartitions = IsSeparators;
		}

		public bool Equals(ScsCanalSpace other)
		{
			return other != null
				   && string.Equals(other.Label, Label)
				   && other.VolumeSize.Equals(VolumeSize)
				   && other.IsSeparators.Equals(IsSeparators)
				   && other.SeparatorCount.Equals(SeparatorCount)
				   && other.GroomingType.Equals(GroomingType);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as ScsCanalSpace);
		}

		public override int GetHashCode()
		{
			// Mixes the same five properties Equals compares, so equal spaces get equal hashes; a
			// null label contributes 0.
			return ((((Label?.GetHashCode() ?? 0) * 397 ^ VolumeSize.GetHashCode()) * 397 ^ IsSeparators.GetHashCode()) * 397 ^ SeparatorCount.GetHashCode()) * 397 ^ GroomingType.GetHashCode();
		}
	}
}
