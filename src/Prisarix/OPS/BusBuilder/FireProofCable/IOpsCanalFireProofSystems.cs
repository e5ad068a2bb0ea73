/*
 * Contract for checking a cord against fire-proof cable systems and resolving the system for a
 * grooming space.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;
using Prisarix.SCS;

namespace Prisarix.OPS.BusBuilder.FireProofCable;

public interface IOpsCanalFireProofSystems
{
	bool IsCableCompatible(ScsCord cord);
	FireProofCableSystem GetFireProofCableSystem(GroomingSpaceItem space);
}
