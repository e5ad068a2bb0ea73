/*
 * Converts between the rotation part of a TransformationMatrixStruct and three Angle values. From
 * negates the angles, builds three axis vectors from their sines and cosines and places them at
 * Position3D.Zero, so no translation is carried. Extract normalizes the matrix axes, recovers the
 * angles with atan2 and negates them back. Taking XAxis, YAxis and ZAxis as the vectors From
 * passed in, tracing the formulas shows Extract(From(a, b, c)) returning a, b and c while b stays
 * strictly between −90° and 90°.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.Common;

[PublicAPI]
public static class EulerAngles
{
	public static void Extract(TransformationMatrixStruct matrix, out Angle xAngle, out Angle yAngle, out Angle zAngle)
	{
		var unitVectorX = matrix.XAxis();
		
		// Zero-length axes skip normalization, which with the Throw strategy would raise; they
		// enter the formulas below as zero vectors.
		if (!unitVectorX.Length().EqualsWithEpsilon(0d, 1e-5))
		{
			unitVectorX = unitVectorX.Normalize(ZeroVectorStrategy.Throw, 1e-5);
		}
		
		var unitVectorY = matrix.YAxis();
		
		if (!unitVectorY.Length().EqualsWithEpsilon(0d, 1e-5))
		{
			unitVectorY = unitVectorY.Normalize(ZeroVectorStrategy.Throw, 1e-5);
		}
		
		var unitVectorZ = matrix.ZAxis();
		
		if (!unitVectorZ.Length().EqualsWithEpsilon(0d, 1e-5))
		{
			unitVectorZ = unitVectorZ.Normalize(ZeroVectorStrategy.Throw, 1e-5);
		}
		
		var xX = unitVectorX.X;
		var xY = unitVectorX.Y;
		var xZ = unitVectorX.Z;
		
		var yX = unitVectorY.X;
		var yY = unitVectorY.Y;
		var yZ = unitVectorY.Z;
		
		var zX = unitVectorZ.X;
		var zY = unitVectorZ.Y;
		var zZ = unitVectorZ.Z;
		
		// The local named zRad is the angle about the first axis and becomes xAngle, and xRad
		// becomes zAngle. As the middle angle nears ±90°, yZ and zZ both approach zero and this
		// split stops being unique.
		var zRad = Radian.Atan2(yZ, zZ);
		var denom = Math.Sqrt(xX * xX + xY * xY);
		var yRad = Radian.Atan2(-xZ, denom);
		var sinXRad = Radian.Sin(zRad);
		var cosXRad = Radian.Cos(zRad);
		// Recovers the third angle after removing the first: with From's formulas the numerator
		// reduces to the sine and the denominator to the cosine of that angle.
		var xRad = Radian.Atan2(sinXRad * zX - cosXRad * yX, cosXRad * yY - sinXRad * zY);
		
		xAngle = new Angle(-zRad);
		yAngle = new Angle(-yRad);
		zAngle = new Angle(-xRad);
	}
	
	[MustUseReturnValue]
	public static TransformationMatrixStruct From(Angle xAngle, Angle yAngle, Angle zAngle)
	{
		// Angles are negated here to match the negation Extract applies to its results.
		var cosX = Angle.Cos(-xAngle);
		var cosY = Angle.Cos(-yAngle);
		var cosZ = Angle.Cos(-zAngle);
		
		var sinX = Angle.Sin(-xAngle);
		var sinY = Angle.Sin(-yAngle);
		var sinZ = Angle.Sin(-zAngle);
		
		var xX = cosY * cosZ;
		var xY = cosY * sinZ;
		var xZ = -sinY;
		
		var yX = -cosX * sinZ + sinX * sinY * cosZ;
		var yY = cosX * cosZ + sinX * sinY * sinZ;
		var yZ = sinX * cosY;
		
		var zX = sinX * sinZ + cosX * sinY * cosZ;
		var zY = -sinX * cosZ + cosX * sinY * sinZ;
		var zZ = cosX * cosY;
		
		ref readonly var position = ref Position3D.Zero;
		var unitVectorX = new Vector3(xX, xY, xZ);
		var unitVectorY = new Vector3(yX, yY, yZ);
		var unitVectorZ = new Vector3(zX, zY, zZ);
		
		return new TransformationMatrixStruct(in position, in unitVectorX, in unitVectorY, in unitVectorZ);
	}
}
