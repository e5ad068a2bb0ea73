/*
 * Two integer-returning selections for an area: one from a DbRadiator, one from section count and
 * per-section heat area.
 */
using Prisarix.Heating.DbObjects;

namespace Prisarix.Heating.Nets.Radiators {
    public interface IRadiatorsAutoSelector {
	    int AutoSelectRadiatorFromDb(double area, DbRadiator db);
		int AutoSelectSectionCount(double area, int currentSectionCount, double sectionHeatArea);
	}
}
