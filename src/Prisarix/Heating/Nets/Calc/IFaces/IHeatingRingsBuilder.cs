/*
 * Declares how the circulating rings of a calculation network are found and returned as a list.
 */
using System.Collections.Generic;

namespace Prisarix.Heating.Nets.Calc.IFaces;

public interface IHeatingRingsBuilder
{
	List<IHeatingCirculatingRing> FindCirculatingRings(IHeatingCalcNetwork network);
}
