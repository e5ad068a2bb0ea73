/*
 * Declares the simplified native API of a contour. It covers the outline as single vertices or a
 * whole point array, named rectangles attached to it, its area, and circle text with size,
 * position, layer and flags. Vertices and rectangles are addressed by int index. Array calls pass
 * native C arrays built and released by CwCenterCore.dll functions, with names moved as a CStr
 * array.
 */
using Prisarix.Utils.Point3d;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.Interface
{
    [NativeAPI]
    public interface IWoContourDataSimplified
    {
        void AddVertex(int index, [Ref] Point3d pos);
        void RemVertex(int index);
        void SetVertex(int index, [Ref] Point3d pos);

        /// <summary>
        /// SetContour and GetContour move the outline as one point array. AddVertex, RemVertex and
        /// SetVertex work on single vertices by index.
        /// </summary>
        ErrCode SetContour([MarshalAsPrisarixArray(NativeArrayType.C, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray")] [Ref] Point3d[] vArr);
        ErrCode GetContour([MarshalAsPrisarixArray(NativeArrayType.C, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray")] out Point3d[] vArr);
        /// <summary>
        /// Rectangle indices and names come back together in one call: the indices as an int array
        /// from CreateIntArray and the names as a CStr array from CreateCstrArray.
        /// </summary>
        ErrCode GetRectArray([MarshalAsPrisarixArray(NativeArrayType.C, "CwCenterCore.dll", "CreateIntArray", "DeleteIntArray")] out int[] indexList, [MarshalAsPrisarixArray(NativeArrayType.CStr, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")]out string[] nameList);
        ErrCode GetRectVertexArray(int index, [MarshalAsPrisarixArray(NativeArrayType.C, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray")] out Point3d[] vertexList);
        ErrCode GetRectData(int index, out double w, out double h);
        ErrCode AddRect([MarshalAsPrisarixArray(NativeArrayType.C, "CwCenterCore.dll", "CreateWlPoint3dArray", "DeleteWlPoint3dArray")] [Ref] Point3d[] points, [MarshalAsPrisarixString] [Ref] string rectName);
        ErrCode RemRect(int remIndex);

        double GetArea();
        void GetCircleText([MarshalAsPrisarixString] out string text);
        void SetCircleText([MarshalAsPrisarixString] [Ref] string text);
        double GetTextSize();
        void SetTextSize(double size);
        double GetCircleSize();
        void SetCircleSize(double size);

        Point3d GetCirclePosition();
        void SetCirclePosition([Ref] Point3d pos);
        bool IsCircleText();
        void SetIsCircleText(bool isC);
        bool IsPlotContour();
        void SetIsPlotContour(bool isPlot);
        void GetTextLayer([MarshalAsPrisarixString] out string layer);
        void SetTextLayer([MarshalAsPrisarixString] [Ref] string layerId);

        /// <summary>
        /// Rectangle visibility is one flag for the whole contour, and both its setter and its
        /// getter report an ErrCode.
        /// </summary>
        ErrCode SetRectVisible(bool isVis);
        ErrCode GetRectVisible(out bool isVis);

        void SetContourName(int index, [MarshalAsPrisarixString] [Ref] string name);
    }
}
