/*
 * Flags wire trace segments whose cable fill is above the permitted limit. Check goes over all
 * network nodes and keeps only IScsWireTraceSegment nodes that have a canal and a non-zero length.
 * Each kept segment is counted once, either as a success or as an error.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.SCS;

namespace Prisarix.Electrica.CheckService
{
	/// <summary>
	/// Проверка заполнения трасс кабелями выше допустимого предела.
	/// </summary>
	public sealed class ElCheckCableNotInVolume : CaeBaseCheck
	{
		#region Constructor / Destructor

		/// <summary>
		/// Создает новый экземпляр <see cref="ElCheckCableNotInVolume"/>.
		/// </summary>
		/// <param name="net">Электросеть</param>
		public ElCheckCableNotInVolume(IAcadNet net)
			: base(net)
		{
			Text = ElectricaCoreLocalizationDictionary.ПроверкаРаскладкиКабелейВТрассе.GetLocalizedString();
			NameOfCheck = ElectricaCoreLocalizationDictionary.ПроверкаРаскладкиКабелейВТрассе.GetLocalizedString();
		}

		#endregion

		#region CaeBaseCheck

		/// <summary>
		/// Проверка.
		/// </summary>
		protected override void Check()
		{
			foreach (var node in AcadNet.Nodes)
			{
				var wireTraceSegment = node as IScsWireTraceSegment;
				// Skipped without counting: nodes that are not trace segments, segments without a
				// canal, and segments whose length is zero within a tolerance of 1e-05.
				if (wireTraceSegment?.Canal == null || wireTraceSegment.Length.IsZero(1e-05))
					continue;

				// A segment passes when its canal type is Space; because of short-circuit
				// evaluation, DoGrooming is then not called. Otherwise it passes only when the
				// grooming result reports a correct fill.
				if (!(wireTraceSegment.Canal.CanalType == ObjectLib.WireCommon.Db.DbWireCanals.ScsCanalTypeEnum.Space || wireTraceSegment.DoGrooming().FillCorrect))
				{
					// The node object itself is formatted into the message, so the text shown
					// depends on its ToString.
					var errorObj = new CaeCheckErrorObj(string.Format(ElectricaCoreLocalizationDictionary.ТрассаЗаполненаВышеДопустимогоПредела__0_.GetLocalizedString(), node));
					errorObj.AddErrorObj(wireTraceSegment as Prisarix.Acad.AcadNode);
					ErrorList.Add(errorObj);
					++CountErrorObject;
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
