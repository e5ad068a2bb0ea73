/*
 * Reports switch sections that have nothing attached. Check delegates to CheckElSwitches, which
 * visits every IElSwitcher node in the network and each of its switch sections. A section with an
 * empty slave list counts as an error, and any other section counts as a success.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.ObjectLib.ESN.Equipment.Switches;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.CheckService
{
	/// <summary>
	/// Проверка наличия неиспользованных секций выключателей.
	/// </summary>
	public sealed class ElCheckConnectingOfSwitchSections : CaeBaseCheck
	{
		#region Constructor / Destructor

		/// <summary>
		/// Создает новый экземпляр <see cref="ElCheckConnectingOfSwitchSections"/>.
		/// </summary>
		/// <param name="net">Электросеть</param>
		public ElCheckConnectingOfSwitchSections(IAcadNet net)
			: base(net)
		{
			Text = ElectricaCoreLocalizationDictionary.НаличиеНеиспользованныхСекцийВыключателей_переключателей.GetLocalizedString();
			NameOfCheck = ElectricaCoreLocalizationDictionary.ПроверкаНаличияНеиспользованныхСекцийВыключателей_переключателей.GetLocalizedString();
		}

		#endregion

		#region CaeBaseCheck

		protected override void Check()
		{
			CheckElSwitches();
		}

		private void CheckElSwitches()
		{
			foreach (var el in AcadNet.GetNodes<IElSwitcher>())
			{
				foreach (var section in el.SwitchSections)
				{
					// Counting is per section. A switch with three unused sections adds three
					// errors, and each error highlights the whole switch rather than the section.
					if (section.SlaveList.Count == 0)
					{
						var errorObj = new CaeCheckErrorObj(string.Format(ElectricaCoreLocalizationDictionary.КСекции__0__Выключателя__1__НеИмеетПрисоединенногоОборудования.GetLocalizedString(), section.TitleName, el.TitleName));
						errorObj.AddErrorObj(el);
						ErrorList.Add(errorObj);
						++CountErrorObject;
					}
					else
					{
						// Every section with at least one slave adds exactly one success.
						CountSuccObject++;
					}
				}
			}
		}

		#endregion
	}
}
