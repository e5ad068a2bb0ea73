/*
 * Reports feeders that are not three-phase but feed three-phase consumers. Check walks line-type
 * ElFider nodes and skips three-phase feeders. For each port slave of the remaining feeders, it
 * passes the slave's parent consumer to CheckConsumers. That method records an error when the
 * consumer's actual pole count is THREE and a success otherwise.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using System.Linq;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica.CheckService
{
	/// <summary>
	/// Проверка соответствия фазности потребителей фазности фидера.
	/// </summary>
	public sealed class ElCheckConsumerAndGroupPhases : CaeBaseCheck
	{
		#region Constructor / Destructor

		/// <summary>
		/// Создает новый экземпляр <see cref="ElCheckConsumerAndGroupPhases"/>.
		/// </summary>
		/// <param name="net">Электросеть</param>
		public ElCheckConsumerAndGroupPhases(IAcadNet net)
			: base(net)
		{
			Text = ElectricaCoreLocalizationDictionary.СоответствиеФазностиПотребителейФазностиФидера.GetLocalizedString();
			NameOfCheck = ElectricaCoreLocalizationDictionary.ПроверкаСоответствияФазностиПотребителейФазностиФидера.GetLocalizedString();
		}

		#endregion

		#region CaeBaseCheck

		protected override void Check()
		{
			foreach (var fider in AcadNet.Nodes.OfType<ElFider>().Where(f => f.FiderType == DbFider.FiderTypeEnum.Line))
			{
				// Three-phase feeders are skipped entirely and add nothing to the counters. Only
				// feeders with another phase count are compared with their consumers.
				if (fider.PhaseCount == DbFider.PhaseCountEnum.THREE)
					continue;

				// The feeder is cast to IPort to reach its slave list, and each slave's
				// ParentObject is taken as the consumer.
				foreach (var item in ((IPort)fider).Slaves)
				{
					var consumer = item.ParentObject as ElConsumer;

					// Slaves whose parent is not an ElConsumer, and lighting consumers, are
					// skipped without being counted.
					if (consumer == null || consumer is ElLighting)
						continue;

					CheckConsumers(fider, consumer);
				}
			}
		}

		/// <summary>
		/// Проверка потребителей.
		/// </summary>
		/// <param name="fider">Фидер</param>
		/// <param name="consumer">Потребитель</param>
		private void CheckConsumers([NotNull] ObjectLib.WireCommon.CaeFider.Model.ICaeFider fider, [NotNull] ElConsumer consumer)
		{
			// Example: a feeder whose phase count is anything other than THREE, feeding a consumer
			// whose ActualPoleCount is THREE, yields one error highlighting both the feeder and
			// the consumer.
			if (consumer.ActualPoleCount() == DbFider.PhaseCountEnum.THREE)
			{
				var errorObj = new CaeCheckErrorObj(string.Format(ElectricaCoreLocalizationDictionary.Группа__0__Шкафа__1__ИмеетМеньшееКоличествоПолюсовЧемПотребитель__2__.GetLocalizedString(), fider.TitleName, fider.MainAcadNodeOwner.TitleName, consumer.TitleName));
				errorObj.AddErrorObj(fider);
				errorObj.AddErrorObj(consumer);
				ErrorList.Add(errorObj);
				++CountErrorObject;
			}
			else
			{
				CountSuccObject++;
			}
		}

		#endregion
	}
}
