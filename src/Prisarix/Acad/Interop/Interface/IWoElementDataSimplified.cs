/*
 * Declares the simplified native API of an element. It covers placement through 2D and 3D centres,
 * rotation about an axis, a coordinate system and a transform, view flags and slope, the Ugo
 * direction, and thread geometry at a connection point. It also hands out the Ugo data and optic
 * axe interfaces that hold the settings declared there.
 */
using Prisarix.Utils.Point3d;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Acad.Interop.Dto;

namespace Prisarix.Acad.Interop.Interface
{
    [NativeAPI]
    public interface IWoElementDataSimplified
    {
        void RotateElement(double angle, [Ref] Point3d axe);

        Point3d GetCenter();
        void SetCenter([Ref] Point3d center);

        Point3d GetCenter3D();
        void SetCenter3D([Ref] Point3d center);

        bool GetIsModifiyer();
        void SetIsModifiyer(bool mode);

        IWoElemUgoData GetUgoData();
        IWoElemOpticAxe GetOpticAxe();

        Point3d GetUgoDirection();
        void SetUgoDirection([Ref] Point3d dir);

        bool GetAcsoViewMode();
        void SetAcsoViewMode(bool isAcso);

        bool GetXCutDir();
        void SetXCutDir(bool isXDir);

        /// <summary>
        /// Unlike the connector version, this call also takes a connection point index.
        /// ThreadSegment entries return through a C array built and released by CwCenterCore.dll.
        /// </summary>
        ErrCode GetExtensionGeometry([MarshalAsPrisarixString] [Ref] string threadId, int cpInd, [MarshalAsPrisarixArray(NativeArrayType.C, "CwCenterCore.dll", "CreateThreadSegmentArray", "DeleteThreadSegmentArray")] out ThreadSegment[] segments);
        double GetViewSlope();
        void SetViewSlope(double angle);
        IWlMatrix3D get_xformIn();
        void transform([Ref] Point3d axeX, [Ref] Point3d axeY, [Ref] Point3d axeZ);
        void SetCoordSystem([Ref] Point3d pos, [Ref] Point3d xAxis, [Ref] Point3d yAxis, [Ref] Point3d zAxis);
    }
}
