/*
 * Compares each reserve power supply's rated output current with the load current it carries in
 * fire-alarm mode and in standby mode, and adds an error entry for each mode whose load exceeds
 * the rating. Supplies without a database record are skipped and are counted neither way. A supply
 * that passes both comparisons adds one to the success count. Failures are counted through the
 * helper, once per error entry rather than once per supply.
 */
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.CheckModule
{
    /// <summary>
    /// Проверка токовой нагрузки РИП
    /// </summary>
    public sealed class OpsReservePowerSupplyCurrentCheck : CaeBaseCheck
    {
        public OpsReservePowerSupplyCurrentCheck(IAcadNet net) : base(net)
        {
            Text = OpsCoreLocalizationDictionary.ТоковаяНагрузкаРИП.GetLocalizedString();
            NameOfCheck = OpsCoreLocalizationDictionary.НоминальныйВыходнойТокДолженБытьБольше_ЧемСуммаТоковПодключенныхУстройств.GetLocalizedString();
        }

        protected override void Check()
        {
            foreach (IOpsReservePowerSupply opsReservePowerSupply in AcadNet.GetNodes<IOpsReservePowerSupply>())
            {
                if (opsReservePowerSupply.Db != null)
                {
                    // Records whether either mode failed, so success is counted only when neither
                    // did.
                    var hasError = false;
                    // The load currents are divided by 1000 to match the rated current's unit; a
                    // load of 1500 means 1.5 against the rated output.
                    if (opsReservePowerSupply.Db.RatedOutputCurrent < opsReservePowerSupply.Ialarm / 1000)
                    {
                        AddError(opsReservePowerSupply, new CaeCheckErrorObj(string.Format(
                            OpsCoreLocalizationDictionary._0__НоминальныйВыходнойТокДолженБытьБольше_ЧемСуммаТоковПодключенныхУстройствВРежиме_Пожар_.GetLocalizedString(),
                            opsReservePowerSupply.TitleName)));
                        hasError = true;
                    }

                    // The standby comparison runs even after the alarm comparison has failed. The
                    // comparison is strict, so a load exactly equal to the rating after division
                    // passes.
                    if (opsReservePowerSupply.Db.RatedOutputCurrent < opsReservePowerSupply.IstandBy / 1000)
                    {
                        AddError(opsReservePowerSupply, new CaeCheckErrorObj(string.Format(
                            OpsCoreLocalizationDictionary._0__НоминальныйВыходнойТокДолженБытьБольше_ЧемСуммаТоковПодключенныхУстройствВДежурномРежиме.GetLocalizedString(),
                            opsReservePowerSupply.TitleName)));
                        hasError = true;
                    }

                    // A supply over its limit in both modes adds two to the error count, once per
                    // entry through the helper.
                    if (!hasError)
                    {
                        CountSuccObject++;
                    }
                }
            }
        }

        /// <summary>
        /// Attaches the supply to the entry, adds the entry to the error list and counts one error,
        /// so each call raises the error count by one.
        /// </summary>
        private void AddError(IAcadObject powerSupply, CaeCheckErrorObj error)
        {
            error.AddErrorObj(powerSupply);
            ErrorList.Add(error);
            CountErrorObject++;
        }
    }
}
