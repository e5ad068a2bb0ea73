/*
 * Reports input feeders of cabinets that are not connected to any outgoing feeder. Check visits
 * every IShell node, skips excluded shells, and for each input feeder looks at its ElFiderSlave
 * child. A slave without a master is an error, and one with a master is a success.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.CheckService
{
	/// <summary>
	/// Проверка подключения вводных автоматов шкафа.
	/// </summary>
	public sealed class ElCheckConnectionInputGroupOfShell : CaeBaseCheck
	{
		#region Constructor / Destructor

		/// <summary>
		/// Создает новый экземпляр <see cref="ElCheckConnectionInputGroupOfShell"/>.
		/// </summary>
		/// <param name="net">Электросеть</param>
		public ElCheckConnectionInputGroupOfShell(IAcadNet net)
			: base(net)
		{
			Text = ElectricaCoreLocalizationDictionary.ПодключениеВводныхФидеровШкафа.GetLocalizedString();
			NameOfCheck = ElectricaCoreLocalizationDictionary.ПроверкаПодключенияВводныхФидеровШкафа.GetLocalizedString();
		}

		#endregion

		#region CaeBaseCheck

		protected override void Check()
		{
			foreach (var shell in AcadNet.GetNodes<IShell>())
			{
				// Main shells, transformers and boards marked as sub-boards are excluded.
				// Comparing the null-conditional result with true lets shells that are not ElBoard
				// continue to the feeder loop.
				if (shell.IsMainShell || shell is ElTransformer || (shell as ElBoard)?.IsSubBoard == true)
					continue;

				foreach (var inFider in shell.InputFiders)
				{
					var slave = inFider.GetChild<ElFiderSlave>();
					// An input feeder without an ElFiderSlave child is skipped and counted neither
					// as a success nor as an error.
					if (slave == null)
						continue;

					if (slave.Master == null)
					{
						// The cabinet name in the message comes from the feeder's
						// MainAcadNodeOwner, not from the shell variable.
						var errorObj = new CaeCheckErrorObj(string.Format(ElectricaCoreLocalizationDictionary.ВводнаяГруппа__0__Шкафа__1__НеПодключенаНиКОдномуОтходящемуАвтомату.GetLocalizedString(), inFider.TitleName, inFider.MainAcadNodeOwner.TitleName));
						errorObj.AddErrorObj(inFider);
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
