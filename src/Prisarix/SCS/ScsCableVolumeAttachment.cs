/*
 * Holds one volume-label entry per cable part, keyed by master id, out id and part id, and copies
 * these entries onto segment cables. AttachCables runs the shared converter over this object and
 * the cables first. It then drops entries whose master id matches no cable. Last, it rebuilds each
 * cable's VolumeInfos from the entries that match both of that cable's ids. AddAttachment,
 * IsGroomed and GetVolumeLabel all find entries through GetPartAttachment, and AddAttachment keeps
 * at most one entry per cable part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;

namespace Prisarix.SCS
{
	[UgoType(2095, Version = Version)]
	public sealed class ScsCableVolumeAttachment
	{
		/// <summary>
		/// Static, so every instance uses the same converter; AttachCables calls it before pruning
		/// or copying.
		/// </summary>
		private static IOldCableVolumeAttachmentConverter _converter = new OldCableVolumeAttachmentConverter();

		public const int Version = 1;

		/// <summary> Подключения к томам </summary>
		[Obsolete]
		[UgoProperty]
		public List<string> VolumeLabels { get; } = new List<string>();

		/// <summary> Подключения к томам </summary>
		[Obsolete]
		[UgoProperty]
		public List<GlobalId> MasterIds { get; } = new List<GlobalId>();

		/// <summary> Подключения к томам </summary>
		[UgoProperty(PrpType = PropertyType.Property, ItemType = typeof(CablePartVolumeAttachment))]
		public List<CablePartVolumeAttachment> VolumeAttachments { get; } = new List<CablePartVolumeAttachment>();

		public void AttachCables(List<ScsSegmentCable> cables)
		{
			_converter.Convert(this, cables);
			CheckIntegrity(cables);
			foreach (var currentCable in cables)
			{
				// Clearing first means each call rebuilds the list instead of adding to what an
				// earlier call left.
				currentCable.VolumeInfos.Clear();

				// A cable gets one info per matching entry, e.g. entries for parts 0 and 2 of the
				// same master/out pair give that cable two infos.
				var attachments = VolumeAttachments.Where(va => va.MasterId == currentCable.MasterIdRef.AcId
				                                                && va.OutId == currentCable.OutIdRef.AcId);
				foreach (var a in attachments)
					currentCable.VolumeInfos.Add(new SegmentCableVolumeInfo(a.PartId, a.VolumeLabel));
			}
		}

		private CablePartVolumeAttachment GetPartAttachment(ScsSegmentCable cable, int partId)
		{
			return VolumeAttachments.FirstOrDefault( v => v.MasterId == cable.MasterIdRef.AcId
			                                           && v.OutId == cable.OutIdRef.AcId
			                                           && v.PartId == partId );
		}

		/// <summary>
		/// A null or empty label deletes the part's entry if it exists. Any other label updates the
		/// existing entry or creates one, so a second call for the same part changes the label and
		/// adds nothing.
		/// </summary>
		public void AddAttachment(ScsSegmentCable cable, string volumeLabel, int partId)
		{
			var attachment = GetPartAttachment(cable, partId);
			if(string.IsNullOrEmpty(volumeLabel))
			{
				if (attachment != null)
					VolumeAttachments.Remove(attachment);
			}
			else
			{
				if (attachment == null)
				{
					attachment = new CablePartVolumeAttachment
					             {
						             MasterId = cable.MasterIdRef.AcId,
						             OutId    = cable.OutIdRef.AcId,
						             PartId   = partId
					             };

					VolumeAttachments.Add(attachment);
				}

				attachment.VolumeLabel = volumeLabel;
			}

		}

		/// <summary>
		/// True whenever an entry exists for the part; its label plays no role.
		/// </summary>
		public bool IsGroomed(ScsSegmentCable cable, int id)
		{
			return GetPartAttachment(cable, id) != null;
		}

		public string GetVolumeLabel(ScsSegmentCable cable, int id)
		{
			var att = GetPartAttachment(cable, id);
			if (att != null)
				return att.VolumeLabel;
			// A part without an entry yields an empty string, not null.
			return string.Empty;
		}

		public void Clear()
		{
			VolumeAttachments.Clear();
		}

		/// <summary>
		/// Removes entries whose master id matches none of the cables; out id is not checked here.
		/// An empty cable list removes every entry. ToList copies the matches first, because
		/// removing from VolumeAttachments while the Where still enumerates it would throw.
		/// </summary>
		public void CheckIntegrity(List<ScsSegmentCable> cables)
		{
			VolumeAttachments
				.Where(va => cables.All(c => c.MasterIdRef.AcId != va.MasterId))
				.ToList()
				.ForEach(va => VolumeAttachments.Remove(va));
		}
	}
}
