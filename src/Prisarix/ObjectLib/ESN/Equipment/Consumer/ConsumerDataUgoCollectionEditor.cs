/*
 * When this collection editor creates a new ElConsumerDataWrp, it starts it with LoadingAssignment
 * ByTechnicalEquipment; other new objects are left as created.
 */
using Prisarix.Acad.UgoEditor;
using Prisarix.Electrica;

namespace Prisarix.ObjectLib.ESN.Equipment.Consumer
{
	public sealed class ConsumerDataUgoCollectionEditor : UgoCollectionEditor
	{
		protected override void OnCreateNewObject(object newInstance)
		{
			if (newInstance is ElConsumerDataWrp loadingWrp)
			{
				loadingWrp.LoadingAssignment = LoadingAssignment.ByTechnicalEquipment;
			}
		}
	}
}
