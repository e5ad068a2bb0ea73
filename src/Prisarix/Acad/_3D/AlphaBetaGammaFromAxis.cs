/*
 * Derives three rotation angles from an X and a Z axis, served through the transform-matrix
 * interface with zero position and no binding to symbol orientation. Alpha is the heading of Z
 * projected on the XY plane, and beta is the tilt of Z from world Z.
 */
using System;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad._3D;
// Only for ViewParts.
// DO NOT use for other.
public sealed class AlphaBetaGammaFromAxis : ICadObjectTransformMatrix
{
    public AlphaBetaGammaFromAxis(Point3d vecX, Point3d vecY, Point3d vecZ)
    {
        _vecX = new Point3d(vecX).Normalize();
        _vecZ = new Point3d(vecZ).Normalize();
    }

    public Point3d Get3DObjectPosition() => default;

    public bool Get3DBindAlphaToUgoOrientation() => false;

    public double Get3DAlphaRotation()
    {
        return new Point3d(_vecZ.X, _vecZ.Y, 0).AngleTo(Point3d.AxeX, Point3d.AxeZ);
    }

    public double Get3DBetaRotation()
    {
        try
        {
            return _vecZ.AngleTo(Point3d.AxeZ);
        }
        catch (Exception)
        {
            return 0;
        }
    }

    public double Get3DGammaRotation()
    {
        try
        {
            // Turns world X by alpha about Z and crosses Z with it to get a horizontal axis. Z is
            // then turned 90 degrees about that axis, and the angle to the given X about Z is the
            // roll.
            var vTmp3 = Point3d.AxeX.GetRotated(Point3d.AxeZ, Get3DAlphaRotation());
            var vNew = Point3d.AxeZ.CrossProduct(vTmp3);
            var vTmp = _vecZ.GetRotated(vNew, Math.PI / 2);
            return vTmp.AngleTo(_vecX, _vecZ);
        }
        catch (Exception)
        {
            return 0;
        }
    }

    private readonly Point3d _vecX;
    private readonly Point3d _vecZ;
}
