using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Common.Nets;
using Prisarix.Heating.Nets.Calc.HeatingCalculatorRealizations;
using Prisarix.Heating.Nets.Radiators;
using JetBrains.Annotations;
namespace Prisarix.Heating.Nets.Calc.IFaces;

/// Описывает расширение видимости объекта
[UsedImplicitly]
internal interface IHeatingCalcDwgViewExtension
{
    /// <summary>
    /// Возвращает и задает признак отображения.
    /// </summary>
    bool IsVisible { get; set; }
}
