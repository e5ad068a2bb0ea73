/*
 * Native attribute contract with a Point3d position to set and read, plus a link position stored
 * per int cpInd.
 */
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.Interface;

[NativeAPI]
public interface IWoAttribute
{
    void SetPosition([Ref] Point3d pos);

    Point3d GetPosition();

    void SetAttributeLinkPosition([Ref] Point3d pos, int cpInd);

    Point3d GetAttributeLinkPosition(int cpInd);

}
