/*
 * Supplies an object's 3D position and its alpha, beta and gamma rotations, and says whether alpha
 * follows the Ugo orientation.
 */
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad
{
    public interface ICadObjectTransformMatrix
    {
        Point3d Get3DObjectPosition();
        bool Get3DBindAlphaToUgoOrientation();
        double Get3DAlphaRotation();
        double Get3DBetaRotation();
        double Get3DGammaRotation();
    }
}
