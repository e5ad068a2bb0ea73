/*
 * Base widget contract, built on IObject, exposing an id string through an out parameter, a 2D
 * position and a WidgetType.
 */
using Prisarix.Acad.Interop.Dto;
using Prisarix.Acad.Interop.Enum;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

// ReSharper disable once CheckNamespace

namespace Prisarix.Acad.Interop.Interface;

[NativeAPI]
public interface IWidget : IObject
{
    void GetId([MarshalAsPrisarixString(NativeStringType.CStr)] out string id);

    Point2Dto GetPos();

    WidgetType GetWidgetType();
}
