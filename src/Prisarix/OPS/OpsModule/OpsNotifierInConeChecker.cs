/*
 * Decides whether a plan point is covered by a sound emitter. Ceiling emitters cover a circle
 * around their area position. Its radius is computed once in the constructor from the height above
 * the measurement level and half the cone angle. Other emitters cover a sector of half-width half
 * the cone angle around their rotation, and cover nothing when they have no cone.
 */
using System;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.OpsModule;

public sealed class OpsNotifierInConeChecker
{
	public OpsNotifierInConeChecker(IOpsSoundEmitter soundEmitter, double measurementHeightMm)
	{
		Guard.ThrowIf.Argument.IsNull(soundEmitter, nameof(soundEmitter));

		SoundEmitter = soundEmitter;
		_measurementHeightMm = measurementHeightMm;
		// The radius reads _measurementHeightMm, so that field must be assigned before this call.
		_coneProjectionLength = GetConeProjectionLength();
	}

	public IOpsSoundEmitter SoundEmitter { get; }
	private readonly double _coneProjectionLength;
	private readonly double _measurementHeightMm;

	public bool IsPointInCone(Point3d position)
	{
		if (SoundEmitter.SoundEmitterType == OpsNotifierMountType.Ceiling) return IsInConeCeiling(position);

		return IsInConeWall(position);
	}

	private bool IsInConeCeiling(Point3d point)
	{
		return (point - SoundEmitter.EmitterAreaPosition).Length() < _coneProjectionLength;
	}

	private bool IsInConeWall(Point3d point)
	{
		if (SoundEmitter.HasCone)
		{
			double angle = MathUtils.AngleBetweenVectors(SoundEmitter.EmitterRotation,
				                                             point - SoundEmitter.EmitterAreaPosition) *
			               180 / MathUtils.AngleBetweenVectors(Point3d.AxeX, Point3d.AxeX * -1, Point3d.AxeZ);

			if (System.Math.Abs(angle) <= SoundEmitter.ConeAngle / 2) return true;
		}

		return false;
	}

	private double GetConeProjectionLength()
	{
		double heightMm = SoundEmitter.EmitterHeightMm - _measurementHeightMm;
		double angleFull = MathUtils.AngleBetweenVectors(Point3d.AxeX, Point3d.AxeX * -1, Point3d.AxeZ);
		double angle = (SoundEmitter.ConeAngle / 2) * angleFull / 180;

		// The half-angle is capped at a quarter turn. Example: a cone of 90 at a height of 2000
		// gives a radius of 2000 * tan(45°) = 2000.
		if (angle > angleFull / 2) angle = angleFull / 2;

		return heightMm * System.Math.Tan(angle);
	}
}
