using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Enums;

/// <summary>
/// Property grid and specification categories of the device shells; the platform shows the translated
/// text of the member.
/// </summary>
[LocalizationEnum("OpsCategoryType")]
public enum CategoryType
{
    [DefaultLocalizeValue("General")]
    Common = 0,

    [DefaultLocalizeValue("Marking")]
    Marking = 1,

    [DefaultLocalizeValue("Supply currents")]
    SpecControllerPowerCurrents = 2,

    [DefaultLocalizeValue("Shells")]
    SpecFrames = 3,

    [DefaultLocalizeValue("Power supply")]
    SpecPowerSupply = 4,

    [DefaultLocalizeValue("Reserve power supply")]
    SpecReservePowerSupply = 5
}
