/*
 * Reports equipment that is not connected to any feeder group. Check visits every IFiderObject
 * node and looks at its ElFiderSlave child. An object with such a child but no master is an error,
 * and one with a master is a success.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.CheckService
{
	/// <summary>
	/// Проверка подключения оборудования к фидерам.
	/// </summary>
	internal sealed class ElCheckConnectionToGroup : CaeBaseCheck
	{
		#region Constructor / Destructor

		/// <summary>
		/// Создает новый экземпляр <see cref="ElCheckConnectionToGroup"/>.
		/// </summary>
		/// <param name="net">Электросеть</param>
		public ElCheckConnectionToGroup(IAcadNet net)
			: base(net)
		{
			Text = ElectricaCoreLocalizationDictionary.ПодключениеОборудованияКФидерам.GetLocalizedString();
			NameOfCheck = ElectricaCoreLocalizationDictionary.ПроверкаПодключенияОборудованияКФидерам.GetLocalizedString();
		}

		#endregion

		#region CaeBaseCheck

		protected override void Check()
		{
			foreach (var node in AcadNet.GetNodes<IFiderObject>())
			{
				var connect = node.GetChild<ElFiderSlave>();
				// Objects without an ElFiderSlave child are skipped and counted nowhere, so they
				// never produce an error in this check.
				if (connect != null)
				{
					if (connect.Master == null)
					{
						// The message names the node's MainAcadNodeOwner, while the highlighted
						// error object is the node itself.
						var errorObj = new CaeCheckErrorObj(string.Format(ElectricaCoreLocalizationDictionary.Объект__0__НеПодключенНиКОднойИзГрупп.GetLocalizedString(), node.MainAcadNodeOwner.TitleName));
						errorObj.AddErrorObj(node);
						ErrorList.Add(errorObj);
						++CountErrorObject;
					}
					else
					{
						CountSuccObject++;
					}
				}
			}
		}

		#endregion
	}
}
