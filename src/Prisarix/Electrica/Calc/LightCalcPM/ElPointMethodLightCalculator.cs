/*
 * Computes point-method illuminance over a zone grid. Grid points come from the plan, and points
 * inside obstacles are marked. A copy of the grid with zeroed values holds emergency lighting.
 * Each luminaire then adds its direct light to the points it reaches. Its reflected light, the sum
 * of its direct values times the reflection coefficient, is spread evenly over all non-obstacle
 * points of both grids. The callback fires once per luminaire, so it can drive a progress count.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.RayTracing;
using Prisarix.Electrica;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using static Guard.ThrowIf;

namespace Prisarix.Electrica.Calc.LightCalcPM
{
  internal static class ElPointMethodLightCalculator
  {
    private static readonly Point3d Norm = new Point3d(0, 0, -1);

    public static LpmZoneGrid Compute(LpmComputeContext context, Action onLightingProcessed)
    {
      Argument.IsNull(context, nameof(context));

      var normalPoints = context.GridPlan.CreatePoints();
      // The number of non-obstacle points is the divisor that spreads reflected light in
      // ApplyReflected.
      var litPointCount = MarkObstaclePoints(context.HitTester, normalPoints);
      // The copy is taken after marking, so both grids share obstacle flags. It starts at zero, so
      // emergency sums hold only emergency contributions.
      var emergencyPoints = CloneGrid(normalPoints);

      var lightings = context.Lightings;

      for (var i = 0; i < lightings.Count; i++)
      {
        AddLightingContribution(context, lightings[i], normalPoints, emergencyPoints, litPointCount);
        // Fires for every luminaire, including ones skipped because they do not contribute.
        onLightingProcessed?.Invoke();
      }

      return new LpmZoneGrid(normalPoints, emergencyPoints);
    }

    private static int MarkObstaclePoints(IContourRayHitTester hitTester, List<AmplitudePoint> points)
    {
      var count = 0;

      for (var i = 0; i < points.Count; i++)
      {
        var point = points[i];
        point.IsObstacle = hitTester.IsPointInsideObstacle(point.Point);

        if (!point.IsObstacle)
          count++;
      }

      return count;
    }

    private static List<AmplitudePoint> CloneGrid(List<AmplitudePoint> source)
    {
      var result = new List<AmplitudePoint>(source.Count);

      foreach (var point in source)
        result.Add(new AmplitudePoint(point.Point, 0) { IsObstacle = point.IsObstacle });

      return result;
    }

    private static void AddLightingContribution(
      LpmComputeContext context,
      LpmLightingSnapshot lighting,
      List<AmplitudePoint> normalPoints,
      List<AmplitudePoint> emergencyPoints,
      int litPointCount)
    {
      if (!lighting.Contributes)
        return;

      var hitTester = context.HitTester;
      var lightingPosition = lighting.Position;
      var refCoef = lighting.ReflectionCoefficient;
      var minDistanceMm = context.MinDistanceMm;
      var safeCoefficientK = context.SafeCoefficientK;
      var refLight = 0.0;
      var emergencyRefLight = 0.0;

      for (var i = 0; i < normalPoints.Count; i++)
      {
        var normalPoint = normalPoints[i];

        if (normalPoint.IsObstacle)
          continue;

        var currentPoint = normalPoint.Point;
        var geometry = CalculateLumGeometry(minDistanceMm, currentPoint, lightingPosition, lighting.OpticAxe, lighting.LongAxe);
        var calcLum = lighting.ActiveNormal
          ? CalculateLum(safeCoefficientK, lighting, in geometry, emergency: false)
          : 0.0;
        var emergencyLum = lighting.ActiveEmergency
          ? CalculateLum(safeCoefficientK, lighting, in geometry, emergency: true)
          : 0.0;

        // Points receiving nothing in either mode are skipped, which also avoids the ray
        // reachability test.
        if (calcLum == 0.0 && emergencyLum == 0.0)
          continue;

        // Reachability only gates direct light; reflected light is accumulated even when the
        // luminaire is blocked from this point.
        var reachable = hitTester.NothingCanOverlap || hitTester.IsPointReachable(lightingPosition, currentPoint);

        refLight += AddDirectAndGetReflected(normalPoint, calcLum, reachable, refCoef);
        emergencyRefLight += AddDirectAndGetReflected(emergencyPoints[i], emergencyLum, reachable, refCoef);
      }

      if (lighting.ActiveNormal)
        ApplyReflected(normalPoints, refCoef, refLight, litPointCount);

      if (lighting.ActiveEmergency)
        ApplyReflected(emergencyPoints, refCoef, emergencyRefLight, litPointCount);
    }

    private static double AddDirectAndGetReflected(
      AmplitudePoint point,
      double calcLum,
      bool reachable,
      double refCoef)
    {
      if (calcLum == 0.0)
        return 0.0;

      if (reachable)
        point.Edirect += calcLum;

      // A non-positive reflection coefficient adds nothing to the reflected total.
      return refCoef > 0 ? calcLum * refCoef : 0.0;
    }

    private static void ApplyReflected(List<AmplitudePoint> points, double refCoef, double refLight, int litPointCount)
    {
      // A zero count of lit points returns early and so avoids dividing by zero.
      if (refCoef <= 0 || litPointCount == 0)
        return;

      // Example: a reflected total of 120 over 40 lit points adds 3 to each one.
      refLight /= litPointCount;

      foreach (var point in points)
      {
        if (!point.IsObstacle)
          point.Erefl += refLight;
      }
    }

    /// <summary>
    /// Returns the cosine of the angle, the dot product divided by the product of the lengths;
    /// callers apply Acos where they need degrees.
    /// </summary>
    private static double GetAngleBetweenVectors(Point3d v1, Point3d v2)
    {
      return ((v1.X * v2.X) + (v1.Y * v2.Y) + (v1.Z * v2.Z)) / (v1.Length() * v2.Length());
    }

    private static LumGeometry CalculateLumGeometry(
      double minDistanceMm,
      Point3d currentPoint,
      Point3d lightingPosition,
      Point3d opticAxe,
      Point3d longAxe)
    {
      var line = currentPoint - lightingPosition;

      var r = line.Length();

      // Distances are clamped from below. For example, a point 200 mm away with a 500 mm minimum
      // uses 500 mm, which keeps the inverse-square term bounded.
      if (r <= minDistanceMm)
        r = minDistanceMm;

      // Millimetres to metres, so the inverse-square term uses metres.
      r /= 1000;

      // Horizontal projection of the direction from the point toward the luminaire. The horizontal
      // angle is measured from the long axis about Z in degrees, and stays 0 when the point lies
      // directly below.
      var lambdaProj = new Point3d(-line.X, -line.Y, 0);
      var fi = 0.0;

      if (lambdaProj.Length() > 0.0)
        fi = longAxe.AngleTo(lambdaProj, Point3d.AxeZ) * 180 / Math.PI;

      var gamma = Math.Acos(GetAngleBetweenVectors(line, opticAxe)) * 180 / Math.PI;
      // Cosine between the ray and the downward normal, used as the incidence factor on a
      // horizontal plane.
      var cosLambda = GetAngleBetweenVectors(line, Norm);

      return new LumGeometry(gamma, fi, cosLambda, r);
    }

    private static double CalculateLum(
      double safeCoefficientK,
      LpmLightingSnapshot lighting,
      in LumGeometry geometry,
      bool emergency)
      => lighting.Photometry.GetIlluminationValueAtAngles(geometry.VerticalAngle, geometry.HorizontalAngle, emergency) * geometry.CosLambda /
         (safeCoefficientK * (geometry.R * geometry.R));

    /// <summary>
    /// Angles are in degrees and R is in metres, already clamped to the minimum distance.
    /// </summary>
    private readonly struct LumGeometry
    {
      public LumGeometry(double verticalAngle, double horizontalAngle, double cosLambda, double r)
      {
        VerticalAngle = verticalAngle;
        HorizontalAngle = horizontalAngle;
        CosLambda = cosLambda;
        R = r;
      }

      public double VerticalAngle { get; }

      public double HorizontalAngle { get; }

      public double CosLambda { get; }

      public double R { get; }
    }
  }
}
