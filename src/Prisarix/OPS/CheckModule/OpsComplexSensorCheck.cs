/*
 * Checks the complex sensors among the net's current providers. Each one whose node is not owned
 * by an ISpecRootComlex is reported; other complex sensors count as successes. Providers that are
 * not complex sensors are skipped.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.CheckModule
{
	public sealed class OpsComplexSensorCheck : CaeBaseCheck
	{
		public OpsComplexSensorCheck(IAcadNet net)
			: base(net)
		{
			Text = OpsCoreLocalizationDictionary.ПроверкаЛинейныхИзвещателей.GetLocalizedString();
			NameOfCheck = OpsCoreLocalizationDictionary.ДляКаждогоИзлучателяДолженБытьУказанПриемник.GetLocalizedString();
		}
		protected override void Check()
		{
			foreach (ICurrentProvider source in AcadNet.GetNodes<ICurrentProvider>())
			{
				if (source is not IComplexSensor comlexSensor)
					continue;
				// A complex sensor that is not an AcadNode falls through to the success branch.
				if (source is AcadNode node
					&& node.ComplexOwner is not ISpecRootComlex)
				{
					// The second placeholder gets the localized emitter word when SensorType is
					// Emitter, and the receiver word for any other type.
					CaeCheckErrorObj checkErrorObj = new CaeCheckErrorObj(string.Format(OpsCoreLocalizationDictionary._0__ДляИзвещателяНеУказан_1_.GetLocalizedString(),
						node.TitleName, comlexSensor.SensorType == ComplexSensorType.Emitter? ObjectLibOpsLocalizationDictionary.Излучатель.GetLocalizedString() : ObjectLibOpsLocalizationDictionary.Приемник.GetLocalizedString()));
					checkErrorObj.AddErrorObj(node);
					ErrorList.Add(checkErrorObj);
					++CountErrorObject;
				}
				else
					++CountSuccObject;
			}
		}
	}
}
