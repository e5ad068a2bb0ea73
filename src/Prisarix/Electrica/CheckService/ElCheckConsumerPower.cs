/*
 * Reports consumers whose nominal power is not set. Check visits every ElConsumer except sockets
 * and passes each one to CheckConsumerPower. That method reads the consumer's data list and
 * records exactly one error or one success per consumer.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.Platform.Localization;
using System.Collections.Generic;

namespace Prisarix.Electrica.CheckService
{
	/// <summary>
	/// Проверка установки мощности потребителей.
	/// </summary>
	internal sealed class ElCheckConsumerPower : CaeBaseCheck
	{
		#region Constructor / Destructor

		/// <summary>
		/// Создает новый экземпляр <see cref="ElCheckConsumerPower"/>.
		/// </summary>
		/// <param name="net">Электросеть</param>
		public ElCheckConsumerPower(IAcadNet net)
			: base(net)
		{
			Text = ElectricaCoreLocalizationDictionary.УстановкаМощностиПотребителей.GetLocalizedString();
			NameOfCheck = ElectricaCoreLocalizationDictionary.ПроверкаУстановкиМощностиПотребителей.GetLocalizedString();
		}

		#endregion

		#region CaeBaseCheck

		protected override void Check()
		{
			foreach (var consumer in AcadNet.GetNodes<ElConsumer>())
			{
				// Sockets are excluded from this check and are not counted.
				if (consumer is ElSocket)
					continue;

				CheckConsumerPower(consumer);
			}
		}

		/// <summary>
		/// Проверка установки мощности потребителей.
		/// </summary>
		/// <param name="consumer">Потребитель.</param>
		private void CheckConsumerPower(CaeConsumer consumer)
		{
			List<CAE.IConsumerData> datas = consumer.GetConsumerData();

			// A consumer with no data entries is reported with the same message as one with
			// non-positive power. The method then returns, so datas[0] is never read from an empty
			// list.
			if (datas.Count == 0)
			{
				CaeCheckErrorObj errorObj = new CaeCheckErrorObj(string.Format(ElectricaCoreLocalizationDictionary.УПотребителя__0__НоминальнаяМощностьМеньшеЛибоРавнаНулю.GetLocalizedString(), consumer.TitleName));
				errorObj.AddErrorObj(consumer);
				ErrorList.Add(errorObj);
				++CountErrorObject;
				return;
			}

			// Only the first data entry is examined, and its Pnom must be strictly positive, so 0
			// is an error just like a negative value. The entry is cast to ElConsumerData and then
			// to ConsumerData<ElConsumerDataContainer> to reach Pnom.
			if (((ConsumerData<ElConsumerDataContainer>)(datas[0] as ElConsumerData)).Pnom <= 0)
			{
				CaeCheckErrorObj errorObj = new CaeCheckErrorObj(string.Format(ElectricaCoreLocalizationDictionary.УПотребителя__0__НоминальнаяМощностьМеньшеЛибоРавнаНулю.GetLocalizedString(), consumer.TitleName));
				errorObj.AddErrorObj(consumer);
				ErrorList.Add(errorObj);
				++CountErrorObject;
				return;
			}
			// Reached only when the first data entry has positive nominal power.
			CountSuccObject++;
		}

		#endregion
	}
}
