/*
 * An immutable pair of part id and volume label for one cable part, compared by value on both
 * fields.
 */
namespace Prisarix.SCS
{
	public sealed class SegmentCableVolumeInfo
	{
		public SegmentCableVolumeInfo(int partId, string volumeLabel)
		{
			PartId = partId;
			VolumeLabel = volumeLabel;
		}

		public string VolumeLabel { get; }

		public int PartId { get; }

		public override bool Equals(object obj)
		{
			return (obj is SegmentCableVolumeInfo other) && Equals(other);
		}

		private bool Equals(SegmentCableVolumeInfo other)
		{
			return string.Equals(VolumeLabel, other.VolumeLabel) && PartId == other.PartId;
		}

		public override int GetHashCode()
		{
			// Hashes the same two fields; a null label counts as 0.
			return ((VolumeLabel?.GetHashCode() ?? 0) * 397) ^ PartId;
		}
	}
}
