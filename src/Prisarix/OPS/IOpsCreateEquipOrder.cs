/*
 * Contract for creating equipment orders, for one object or in general, and for resetting the
 * wizard.
 */
using Prisarix.Acad;

namespace Prisarix.OPS;

public interface IOpsCreateEquipOrder
{
	void CreateEquipOrder(GlobalId id);
	void CreateOrder();
	void ResetWizard();
}
