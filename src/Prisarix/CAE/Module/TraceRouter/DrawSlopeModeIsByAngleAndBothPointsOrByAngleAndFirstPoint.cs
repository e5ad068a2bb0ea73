/*
 * Decides whether a filtered property is shown. Visible is read live from the options given at
 * construction and is true only while DrawSlopeMode is BothPointsModeFromDirectionAngle or
 * FirstPointModeFromDirectionAngle.
 */
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.Kit.Reflection;

namespace Prisarix.CAE.Module.TraceRouter
{
  public sealed class DrawSlopeModeIsByAngleAndBothPointsOrByAngleAndFirstPoint : IFilterPropertyProvider
  {
    private readonly IRouteTraceOptions _settings;

    public DrawSlopeModeIsByAngleAndBothPointsOrByAngleAndFirstPoint(IRouteTraceOptions settings)
    {
      Guard.ThrowIf.Argument.IsNull(settings, nameof(settings));

      _settings = settings;
    }

    public bool Visible =>
      _settings.DrawSlopeMode == DrawSlopeMode.BothPointsModeFromDirectionAngle ||
      _settings.DrawSlopeMode == DrawSlopeMode.FirstPointModeFromDirectionAngle;
  }
}
