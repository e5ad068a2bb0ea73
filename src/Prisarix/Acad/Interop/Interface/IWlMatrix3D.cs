/*
 * Native 3D matrix contract built on IObject. It can be reset to identity, copied from another
 * matrix, set from an origin and three axes, translated, scaled, rotated about an axis with or
 * without an origin, inverted, and multiplied. The product of a multiplication comes back as a
 * WlMatrix3dPtr. Point inputs carry Ref, and both TransformBy variants rewrite their argument.
 */
using Prisarix.Acad.Interop.SmartPtr;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.Interface;

[NativeAPI]
public interface IWlMatrix3D : IObject
{
    void Dtor();

    void SetToIdentity();

    void SetFrom(IWlMatrix3D matrix);

    void GetCoordSystem(out Point3d orig, out Point3d xAxies, out Point3d yAxies, out Point3d zAxies);

    void SetCoordSystem([Ref] Point3d orig, [Ref] Point3d xAxies, [Ref] Point3d yAxies, [Ref] Point3d zAxies);

    Point3d Translation();

    void SetTranslation([Ref] Point3d translatin);

    double Scale();

    void SetToScaling(double scale);

    /// <summary>
    /// The point is passed by reference and transformed in place.
    /// </summary>
    void TransformBy(ref Point3d pnt);

    /// <summary>
    /// Also takes the point by ref, so the result replaces the caller's value.
    /// </summary>
    void TransformBy2(ref Point3d pnt);

    void SetToRotation(double angle, [Ref] Point3d axies);

    void SetToRotation(double angle, [Ref] Point3d axies, [Ref] Point3d origin);

    void Invert();

    WlMatrix3dPtr MultiplyBy(IWlMatrix3D other);
}
