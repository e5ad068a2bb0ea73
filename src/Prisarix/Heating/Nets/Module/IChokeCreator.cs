/*
 * Contract for creating a Choke of a given ChokeType on a net.
 */
using Prisarix.Heating.Nets.Radiators;

namespace Prisarix.Heating.Nets.Module {
    public interface IChokeCreator {
	    Choke CreateChoke(ChokeType chokeType, Acad.IAcadNet net, int paperId);
    }
}
