/*
 * Asks the CAD user for an angle and returns it in radians. The unit is either a fraction (slope
 * ratio) or degrees. The first unit comes from the application type at construction. After that,
 * the unit the user picks at each prompt is kept in a field, so it carries over to later calls on
 * the same instance. The prompt repeats while the input reports Reset, and the method succeeds
 * only when it ends with OK.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.Extensions;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.UserAngleInputService
{
  [Component]
  internal class UserCadAngleInputService : IUserAngleInputService
  {
    private readonly IAcadHighlightManager _highlightManager;
    private AngleInputType _angleInputType;

    public UserCadAngleInputService(IAcadHighlightManager highlightManager, IApplicationInformation appInfo)
    {
      Guard.ThrowIf.Argument.IsNull(highlightManager, nameof(highlightManager));
      Guard.ThrowIf.Argument.IsNull(appInfo, nameof(appInfo));

      _highlightManager = highlightManager;
      // Any application type not listed throws, so a new type must be added here before the
      // service can be built for it.
      _angleInputType = appInfo.ApplicationType switch
      {
        ApplicationTypeEnum.BIM => AngleInputType.Degree,
        ApplicationTypeEnum.TruBIM => AngleInputType.Degree,
        ApplicationTypeEnum.Development => AngleInputType.Degree,
        ApplicationTypeEnum.AuxServicesCollaboration => AngleInputType.Degree,
        ApplicationTypeEnum.Electrica or ApplicationTypeEnum.SCS or ApplicationTypeEnum.OPS or ApplicationTypeEnum.WaterSupply
          or ApplicationTypeEnum.Heating or ApplicationTypeEnum.ASU => AngleInputType.Degree,
        ApplicationTypeEnum.RdStandAlone => AngleInputType.Fraction,
        ApplicationTypeEnum.TzStandAlone => AngleInputType.Fraction,
        _ => throw new ArgumentOutOfRangeException(nameof(appInfo))
      };
    }

    public bool TryGetUserAngle(string prompt, out double radian)
    {
      radian = default;
      ErrCode errorCode;
      double output;
      int angleInputTypeId;
      do
      {
        // The current unit's name is appended to the prompt, so after a switch the re-prompt shows
        // the new unit.
        errorCode = _highlightManager.AcadGetReal($"{prompt} {GetStringAngleType()}",
           LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.ДолиГрадусы), out output, out angleInputTypeId);

        // Id 0 selects fraction and 1 selects degrees. Any other id keeps the previous unit.
        _angleInputType = angleInputTypeId switch
        {
          0 => AngleInputType.Fraction,
          1 => AngleInputType.Degree,
          _ => _angleInputType
        };

        if (errorCode == ErrCode.OK)
          radian = ConvertAngleToRadian(output, _angleInputType);
      } while (errorCode == ErrCode.Reset);

      // On any outcome other than OK or Reset the result is false and radian stays 0.
      return errorCode == ErrCode.OK;
    }

    /// <summary>
    /// A fraction is treated as a slope, so 1 gives Atan(1) = π/4 (45°) and 0.5 gives about 0.4636
    /// rad. Degrees are converted directly, so 90 gives π/2.
    /// </summary>
    private static double ConvertAngleToRadian(double output, AngleInputType angleInputType) =>
      angleInputType switch
      {
        AngleInputType.Fraction => Math.Atan(output),
        AngleInputType.Degree => output.ToRadians(),
        _ => throw new ArgumentOutOfRangeException(nameof(angleInputType))
      };

    private string GetStringAngleType() =>
      _angleInputType switch
      {
        AngleInputType.Fraction => LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.Доли),
        AngleInputType.Degree => LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.Градусы),
        _ => throw new ArgumentOutOfRangeException(nameof(_angleInputType))
      };
  }
}
