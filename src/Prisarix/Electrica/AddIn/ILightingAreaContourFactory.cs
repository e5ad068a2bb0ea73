/*
 * Factory contract whose parameterless Create returns an ILightingAreaContour.
 */
using Prisarix.ObjectLib.ESN.LumRoomData;

namespace Prisarix.Electrica.AddIn;

public interface ILightingAreaContourFactory
{
	ILightingAreaContour Create();
}
