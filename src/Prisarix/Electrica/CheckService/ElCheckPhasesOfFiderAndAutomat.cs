/*
 * Checks that the switching devices inside each feeder agree with the feeder on phase count. For
 * each ElFider, every device the feeder reports having goes through CheckFiderDevice with its own
 * PhaseCount and a device-specific text, so one feeder can add up to five results. A feeder with
 * none of these devices adds nothing to either counter.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using System;
using Lib = Prisarix.Electrica.Localization.ElectricaCoreLocalizationDictionary;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica.CheckService;

internal sealed class ElCheckPhasesOfFiderAndAutomat : CaeBaseCheck
{
    public ElCheckPhasesOfFiderAndAutomat(IAcadNet net)
        : base(net)
    {
        Text = Lib.СоответствиеКом_ОборудованияВнутриФидераПоФазности.GetLocalizedString<Lib>();
        NameOfCheck = Lib.ПроверкаСоответствияКом_ОборудованияВнутриФидераПоФазности.GetLocalizedString<Lib>();
    }

    protected override void Check()
    {
        var fidersList = AcadNet.GetNodes<ElFider>();
        foreach (var fider in fidersList)
        {
            if (fider.IsSafeAutomat)
            {
                CheckFiderDevice(fider, fider.SafeAutomat.Db.PhaseCount, Lib.УАвтоматаИФидера.GetLocalizedString<Lib>());
            }

            if (fider.IsKnifeSwitch)
            {
                // The knife switch's Db is cast to DbElKnifeSwitchBase to read PhaseCount, unlike
                // the other devices.
                CheckFiderDevice(fider, ((DbElKnifeSwitchBase)fider.KnifeSwitch.Db).PhaseCount, Lib.УРубильникаИФидера.GetLocalizedString<Lib>());
            }

            if (fider.IsStarter)
            {
                CheckFiderDevice(fider, fider.Starter.Db.PhaseCount, Lib.УПускателяИФидера.GetLocalizedString<Lib>());
            }

            if (fider.IsUzo)
            {
                CheckFiderDevice(fider, fider.Uzo.Db.PhaseCount, Lib.УУЗОИФидера.GetLocalizedString<Lib>());
            }

            if (fider.IsFrequenceTransformer)
            {
                CheckFiderDevice(fider, fider.FrequenceTransformer.Db.PhaseCount, Lib.УЧастотногоПреобразователяИФидера.GetLocalizedString<Lib>());
            }
        }
    }

    private void CheckFiderDevice(IElSupplyObject fider, DbFider.PhaseCountEnum devicePhaseCount, string errorStr)
    {
        // Only a Двухфазный device on a ONE feeder is a mismatch. Every other pairing counts as a
        // success, including a ONE device on a Двухфазный feeder.
        if (devicePhaseCount == DbFider.PhaseCountEnum.Двухфазный && fider.PhaseCount == DbFider.PhaseCountEnum.ONE)
        {
            // errorStr leads the message, followed by the feeder title and its main owner's title.
            var err = new CaeCheckErrorObj(string.Format(Lib._0___1___Шкафа__2__НеСовпадаетКоличествоФаз.GetLocalizedString<Lib>(), errorStr, fider.TitleName, ((IAcadObject)fider).MainOwner.TitleName));
            err.AddErrorObj(fider);
            ErrorList.Add(err);
            CountErrorObject++;
        }
        else
        {
            CountSuccObject++;
        }
    }
}
