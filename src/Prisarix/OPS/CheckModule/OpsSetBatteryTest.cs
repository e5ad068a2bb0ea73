/*
 * Looks at every battery compartment on the net that has batteries. A compartment with a chosen
 * battery adds to the success count, and one without a chosen battery gets a single error entry
 * with its label and adds one to the error count.
 */
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.Localization;
using Prisarix.CAE;
using Prisarix.Platform.Localization;
using System.Linq;

namespace Prisarix.OPS.CheckModule;

/// <summary>
/// Проверка - заданы ли АКБ
/// </summary>
internal sealed class OpsSetBatteryTest : CaeBaseCheck
{
    public OpsSetBatteryTest(IAcadNet net) : base(net)
    {
        Text = OpsCoreLocalizationDictionary.НаличиеАКБ.GetLocalizedString();
        NameOfCheck = OpsCoreLocalizationDictionary.НаличиеАКБ.GetLocalizedString();
    }

    protected override void Check()
    {
        // Compartments without batteries are skipped and do not count; only those that have
        // batteries but none chosen are errors.
        var batteryGroups = AcadNet.Nodes.OfType<IBatteryCompartment>();

        foreach (IBatteryCompartment battery in batteryGroups)
        {
            var hasBatteries = battery.HasBatteries;
            if (!hasBatteries) 
                continue;

            // Only a null battery is an error; any chosen battery passes, and nothing else about
            // it is checked.
            if (battery.Battery != null)
            {
                CountSuccObject++;
            }
            else
            {
                // The compartment's label is put into the message, and the compartment itself is
                // attached to the entry.
                var error = new CaeCheckErrorObj(string.Format(
                    OpsCoreLocalizationDictionary.ДляУстройства_0_НеЗаданаАКБ.GetLocalizedString(), battery.Label));
                error.AddErrorObj(battery);
                ErrorList.Add(error);
                ++CountErrorObject;
            }
        }
    }
}
