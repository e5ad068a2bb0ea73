/*
 * Declares how isoline drawings are removed from an area and drawn from one computed isoline.
 */
using JetBrains.Annotations;
using Prisarix.ObjectLib.ESN.LumRoomData.Illumination;

namespace Prisarix.Electrica.Calc.LightCalcPM;

public interface IIsolineComplexCreator
{
    void RemoveIsolinesFromArea(LpmInputData inputData);
    void CreateIsoline(LpmInputData inputData, Isoline isoline);
}
