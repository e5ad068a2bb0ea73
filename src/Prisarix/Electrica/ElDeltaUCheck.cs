/*
 * Checks voltage drop. The drop along the feeder and the drop on the final internal run, both in
 * percent, are added and compared with the project's allowed maximum. The limit is read from the
 * project settings service on every display and every Check, so a change to the settings is picked
 * up at the next check.
 */
using System;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;
using PropertyAttribute = Prisarix.Reflection.PropertyAttribute;

namespace Prisarix.Electrica;

public sealed class ElDeltaUCheck : ElCalcCheck
{
    private readonly IProjectSettingService _projectSettingService;

    public ElDeltaUCheck()
    {
        CheckName = ElectricaCalcLocalizationDictionary._U__Uдоп.GetLocalizedString();
        CheckDescription = ElectricaCalcLocalizationDictionary.ПроверкаПаденияНапряжения.GetLocalizedString();
        // The service is resolved once per check instance and kept for later reads of the limit.
        _projectSettingService = CwPlatform.ResolveNotNull<IProjectSettingService>();
    }

    public double U_up { get; set; }

    [PropertyAttribute(Text = WireCommonLocalizationDictionary.По_ВнутренемуПроводуВКвартире_U_Up_,
        Category = PlatformLocalizationDictionary.ПараметрыПроверки,
        ReadOnly = true)]
    public string U_UpPrp => Math.Round(U_up, 2) + " %";


    public double UFider { get; set; }

    [PropertyAttribute(Text = WireCommonLocalizationDictionary.ИзВСетиДоПоследнегоУчастка_U_U_,
        Category = PlatformLocalizationDictionary.ПараметрыПроверки,
        ReadOnly = true)]
    public string UFiderPrp => Math.Round(UFider, 2) + " %";

    [PropertyAttribute(Text = "∆U, %",
        Category = PlatformLocalizationDictionary.ПараметрыПроверки,
        ReadOnly = true)]
    public string UFull => Math.Round(UFider + U_up, 2) + " %";


    [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary._Uдоп__,
        Category = PlatformLocalizationDictionary.ПараметрыПроверки,
        ReadOnly = true)]
    public string MaxDU => _projectSettingService.ProjectSettings.MaxDeltaU.ToString();

    public override void Check()
    {
        var uDopCurrent = _projectSettingService.ProjectSettings.MaxDeltaU;
        var uresult = UFider + U_up;
        // The comparison is strict, so a total equal to the limit fails; 3 % + 2 % against a 5 %
        // limit is invalid.
        IsValid = uresult < uDopCurrent;
    }
}
