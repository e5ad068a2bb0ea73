/*
 * Reports feeders of boxes whose cable outputs have no connected equipment. Check collects every
 * ElBox and ElSingleBox node from the network into one list and walks each box's ElFider children.
 * It keeps only feeders of line type and inspects each ScsCableOut child of such a feeder. An
 * output with an empty slave list becomes an error naming the feeder and the box, and any other
 * output counts as a success.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Electrica.CheckService
{
	/// <summary>
	/// Проверка наличия подключений к ящикам отделяющим коммутационным аппаратам.
	/// </summary>
	public sealed class ElCheckBoxFiders : CaeBaseCheck
	{
		#region Constructor / Destructor

		/// <summary>
		/// Создает новый экземпляр <see cref="ElCheckBoxFiders"/>.
		/// </summary>
		/// <param name="net">Электросеть</param>
		public ElCheckBoxFiders(IAcadNet net)
			: base(net)
		{
			Text = ElectricaCoreLocalizationDictionary.НаличиеПодключенийКЯщикам_Отд_СтоящимКоммутационнымАппаратам.GetLocalizedString();
			NameOfCheck = ElectricaCoreLocalizationDictionary.ПроверкаНаличияПодключенийКЯщикам_Отд_СтоящимКоммутационнымАппаратам.GetLocalizedString();
		}

		#endregion

		#region CaeBaseCheck

		protected override void Check()
		{
			// Both node kinds are cast to IAcadObject so they can share one list. A node that
			// matched both types would appear in the list twice.
			var boxes = AcadNet.Nodes.OfType<ElBox>().OfType<IAcadObject>();
			var singleBoxes = AcadNet.Nodes.OfType<ElSingleBox>().OfType<IAcadObject>();

			var allBoxes = new List<IAcadObject>();
			allBoxes.AddRange(boxes);
			allBoxes.AddRange(singleBoxes);

			foreach (IAcadObject board in allBoxes)
			{
				foreach (ElFider fider in board.GetChildren<ElFider>())
				{
					// Only line feeders are inspected. Feeders of any other type are skipped and
					// do not touch either counter.
					if (fider.FiderType != ObjectLib.WireCommon.Db.DbFider.FiderTypeEnum.Line)
						continue;

					foreach (ScsCableOut cableOutEquip in fider.GetChildren<ScsCableOut>())
					{
						// Counting is per cable output, not per feeder. A feeder with two empty
						// outputs adds two errors, and both point at the same feeder.
						if (cableOutEquip.SlaveList.Count == 0)
						{
							var errorObj = new CaeCheckErrorObj(string.Format(ElectricaCoreLocalizationDictionary.Группа__0__Ящика__1__неИмеетПодключенногоОборудования.GetLocalizedString(), fider.TitleName, board.TitleName));
							errorObj.AddErrorObj(fider);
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
		}

		#endregion
	}
}
