/*
 * Flags reserve consumers whose main equipment is present in the collection. A first pass groups
 * reserve consumers by each id in their reserved-id lists. A second pass marks a group when a
 * non-reserve consumer's unique id equals that group's key. A last pass sets the flag on every
 * consumer in a marked group. This code only ever sets the flag to true and never clears it.
 */
using Prisarix.Electrica.Calc.Localization;
using Guard;
using Prisarix.Extensions;
using Prisarix.Studio.Tree;
using System.Linq;
using System.Collections.Generic;

namespace Prisarix.Electrica.Calc.PcCalc
{
	public static class ReserveEquipmentDetector
	{
		public static void Detect(IItemCollection<IItem> collection)
		{
			var reserveInfoDictionary = new Dictionary<double, ReserveInfo>();
			foreach (ElConsumerData consumerData in collection.OfType<ElConsumerData>().Where(cd => cd.TechEquip?.PurposeWorkMode == PurposeWorkEnum.RESERVE))
			{
				foreach (double id in consumerData.TechEquip.ReservedListIds)
				{
					// The first reserve consumer seen for an id owns the entry. Later consumers
					// listing the same id are added as extra reserves, and AddReserveEquipment
					// skips the owner itself, so it is not listed twice.
					var reserveInfo = reserveInfoDictionary.GetOrAdd(id, () => new ReserveInfo(consumerData));
					reserveInfo?.AddReserveEquipment(consumerData);
				}
			}

			foreach (ElConsumerData consumerData in collection.OfType<ElConsumerData>().Where(cd => cd.TechEquip != null && cd.TechEquip.PurposeWorkMode != PurposeWorkEnum.RESERVE))
			{
				// Ids are doubles, so a match needs exact equality between a ReservedListIds entry
				// and UnicId.
				if (reserveInfoDictionary.TryGetValue(consumerData.TechEquip.UnicId, out ReserveInfo reserveInfo))
				{
					Guard.ThrowIf.Variable.IsNull(reserveInfo);
					reserveInfo.MasterFound = true;
				}
			}

			foreach (ReserveInfo reserveInfo in reserveInfoDictionary.Values)
			{
				Guard.ThrowIf.Variable.IsNull(reserveInfo);
				reserveInfo.MarkReservationFound();
			}
		}

		private sealed class ReserveInfo
		{
			public bool MasterFound { get; set; }

			private List<ElConsumerData> _reserveEquipment;

			private readonly ElConsumerData _reserveConsumer;

			public ReserveInfo(ElConsumerData reserveConsumer)
			{
				_reserveConsumer = reserveConsumer;
			}

			public void AddReserveEquipment(ElConsumerData reserveConsumer)
			{
				if (ReferenceEquals(reserveConsumer, this._reserveConsumer))
					return;

				if (_reserveEquipment == null)
				{
					_reserveEquipment = new List<ElConsumerData>();
				}

				_reserveEquipment.Add(reserveConsumer);
			}

			/// <summary>
			/// The entry's own consumer is flagged only if a main consumer was found. Additional
			/// reserves sharing the id are flagged under the same condition.
			/// </summary>
			public void MarkReservationFound()
			{
				if (MasterFound)
				{
					this._reserveConsumer.IsReservedEquipFound = MasterFound;
				}
				if (_reserveEquipment == null || !MasterFound)
				{
					return;
				}
				foreach (ElConsumerData consumerData in _reserveEquipment)
				{
					consumerData.IsReservedEquipFound = true;
				}
			}
		}
	}
}
