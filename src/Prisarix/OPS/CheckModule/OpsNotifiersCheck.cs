/*
 * Checks the passport data of every sound, voice and sound-and-light notifier in the net. For
 * voice notifiers, sensitivity and nominal power must be positive, and the power on the plan must
 * lie between the minimum and the nominal power. For the other two types, SPL max must be
 * positive. For all three, the cone angle must be positive. The messages for one notifier are
 * joined into a single error entry, and each checked notifier counts once as a success or as an
 * error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Db.Enums;
using Prisarix.CAE;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.CheckModule
{
    /// <summary>
    /// Проверка параметров оповещателей
    /// </summary>
    public sealed class OpsNotifiersCheck : CaeBaseCheck
    {
        public OpsNotifiersCheck(IAcadNet net) : base(net)
        {
            Text = OpsCoreLocalizationDictionary.ПроверкаПараметровОповещателей.GetLocalizedString();
            NameOfCheck = OpsCoreLocalizationDictionary.ДляВсехИспользуемыхОповещателейЗаданыПараметры.GetLocalizedString();
        }

        protected override void Check()
        {
            foreach (IOpsNotifier opsNotifier in AcadNet.GetNodes<IOpsNotifier>())
            {
                // A null Db gives a null type, which falls to the default branch, so the notifier
                // is skipped uncounted.
                switch (opsNotifier.Db?.NotifierType)
                {
                    case OpsNotifierTypeEnum.Sound:
                    case OpsNotifierTypeEnum.Voice:
                    case OpsNotifierTypeEnum.SoundAndLight:
                        {
                        var errs = new List<string>();

                        // Проверяем по данным из паспорта
                        if( opsNotifier.Db.NotifierType == OpsNotifierTypeEnum.Voice)
                        {
                            if (opsNotifier.Db.SoundLevel <= 0)
                                errs.Add(OpsCoreLocalizationDictionary.ЧувствительностьОповещателя_SPL_1Вт_м__МеньшеЛибоРавнаНулю_.GetLocalizedString());
                            if (opsNotifier.Db.Power <= 0)
                                errs.Add(OpsCoreLocalizationDictionary.НоминальнаяМощностьМеньшеЛибоРавнаНулю_.GetLocalizedString());
                            // Both bounds are inclusive. For example, with nominal 10 and minimum
                            // 1, a plan power of 10 passes and 0.5 fails.
                            if (!(opsNotifier.Db.Power >= opsNotifier.Power) || !(opsNotifier.Power >= opsNotifier.Db.MinPower))
                                errs.Add(OpsCoreLocalizationDictionary.МощностьОповещателяНаПланеВнеИнтервала_минимальная_Номинальная__.GetLocalizedString());
                        }
                        else
                        {
                            if (opsNotifier.Db.MaxSoundLevel <= 0)
                                errs.Add(OpsCoreLocalizationDictionary.ГромкостьОповещателя_SPL_max__МеньшеЛибоРавнаНулю_.GetLocalizedString());
                        }
                        // This applies to all three types.
                        if (opsNotifier.Db.ConeAngle <= 0)
                            errs.Add(OpsCoreLocalizationDictionary.УголНаправленностиМеньшеЛибоРавенНулю_.GetLocalizedString());
                        if (errs.Count <= 0)
                        {
                            CountSuccObject++;
                        }
                        else
                        {
                            // At least one message exists here, so Aggregate without a seed is
                            // safe to call. For example, ["A", "B"] gives "A B".
                            string strErr = errs.Aggregate((Func<string, string, string>)((current, err) => current + " " + err));
                            var tmp = new CaeCheckErrorObj(opsNotifier.TitleName + ":" + strErr);
                            tmp.AddErrorObj(opsNotifier);
                            ErrorList.Add(tmp);
                            ++CountErrorObject;
                        }
                        break;
                        }
                    default:
                        break;
                    }

            }
        }
    }
}
