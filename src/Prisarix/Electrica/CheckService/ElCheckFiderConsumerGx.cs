/*
 * Reports line feeders whose consumers belong to different GxlGroup values. Check passes each
 * line-type ElFider to CheckFider. That method first builds a flat consumer list from the feeder's
 * port slaves, replacing a socket that has attached consumers with those consumers. It then
 * compares each consumer's group index with that of a reference group. At most one error message
 * is written per feeder, but every mismatching consumer still increments the error counter.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Linq;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica.CheckService
{
	/// <summary>
	/// Проверка принадлежности потребителей группы к одной ГХ
	/// </summary>
	public sealed class ElCheckFiderConsumerGx : CaeBaseCheck
	{
		#region Constructor / Destructor

		/// <summary>
		/// Создает новый экземпляр <see cref="ElCheckFiderConsumerGx"/>.
		/// </summary>
		/// <param name="net">Электросеть</param>
		public ElCheckFiderConsumerGx(IAcadNet net)
			: base(net)
		{
			Text = ElectricaCoreLocalizationDictionary.ПринадлежностьПотребителейГруппыКОднойГХ.GetLocalizedString();
			NameOfCheck = ElectricaCoreLocalizationDictionary.ПроверкаПринадлежностиПотребителейГруппыКОднойГХ.GetLocalizedString();
		}

		#endregion

		#region ICaeCheck

		protected override void Check()
		{
			foreach (var fider in AcadNet.Nodes.OfType<ElFider>().Where(f => f.FiderType == DbFider.FiderTypeEnum.Line))
			{
				CheckFider(fider);
			}
		}

		/// <summary>
		/// Проверить фидер.
		/// </summary>
		/// <param name="fider">Фидер.</param>
		private void CheckFider([NotNull] CAE.CaeFider fider)
		{
			List<IPortSlave> slaves = ((IPort)fider).Slaves;
			List<IElConsumer> list = new List<IElConsumer>();
			foreach (var item in slaves)
			{
				var consumer = item.MainOwner as ElConsumer;
				if (consumer != null)
				{
					// A socket with attached consumers contributes those consumers instead of
					// itself. A socket with none, or any other consumer, is added directly.
					var attachedConsumers = (consumer as ElSocket)?.GetAttachedConsumers();
					if (attachedConsumers?.Count > 0)
					{
						list.AddRange(attachedConsumers);
					}
					else
					{
						list.Add(consumer);
					}
				}
			}

			// groupGx holds the reference group taken from the first consumer in the list, and
			// errorIsWrited limits the output to a single message per feeder.
			GxlGroup groupGx = null;
			bool errorIsWrited = false;

			foreach (var consumer in list)
			{
				if (consumer == null)
					continue;

				// The first consumer sets the reference and counts as a success. If its group is
				// null, groupGx stays null, so the next consumer becomes the reference and is also
				// counted as a success.
				if (groupGx == null)
				{
					groupGx = consumer.ConsumerGxlGroup;
					CountSuccObject++;
					continue;
				}

				// Once the reference is set, consumers without a group are skipped and not
				// counted.
				if (consumer.ConsumerGxlGroup == null)
					continue;

				// Example: group indices 1, 2, 2 give one success for the first consumer, then two
				// counted errors but only one message, which highlights the feeder's main owner.
				if (groupGx.Index != consumer.ConsumerGxlGroup.Index)
				{
					if (!errorIsWrited)
					{
						var errorObj = new CaeCheckErrorObj(string.Format(ElectricaCoreLocalizationDictionary.НаФидере__0__Шкафа__1__ПодключеныПотребителиСРазнымиГХ.GetLocalizedString(), fider.TitleName, fider.MainOwner.TitleName));
						errorObj.AddErrorObj(fider.MainOwner);
						ErrorList.Add(errorObj);
					}
					CountErrorObject++;
					errorIsWrited = true;
				}
				else
				{
					CountSuccObject++;
				}
			}
		}

		#endregion
	}
}
