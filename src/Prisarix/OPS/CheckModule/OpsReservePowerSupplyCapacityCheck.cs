/*
 * Checks every reserve power supply whose Db is set. It compares the capacity divided by the
 * assurance factor with the capacity needed in fire-alarm mode and with the capacity needed in
 * standby mode. Each shortfall adds its own entry and error count, so one supply can count as two
 * error objects. A supply with neither shortfall counts as one success, and a supply with null Db
 * is skipped.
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
    /// Проверка ёмкости источников питания РИП для ПКП/СУ Ec ≥ Iкс
    /// </summary>
    public sealed class OpsReservePowerSupplyCapacityCheck : CaeBaseCheck
    {
        public OpsReservePowerSupplyCapacityCheck(IAcadNet net) : base(net)
        {
            Text = OpsCoreLocalizationDictionary.ЕмкостьИсточниковПитания.GetLocalizedString();
            NameOfCheck = OpsCoreLocalizationDictionary.ЕмкостьРИПДляППК_СУ_Кё_ЁдИЁп.GetLocalizedString();
        }

        protected override void Check()
        {
            foreach (IOpsReservePowerSupply opsReservePowerSupply in AcadNet.GetNodes<IOpsReservePowerSupply>())
            {
                if (opsReservePowerSupply.Db != null)
                {
                    var hasError = false;
                    // Example: capacity 12 and factor 1.25 give 9.6, so a CapacityAlarm of 10
                    // fails. The test is strict, so an equal value passes.
                    if (opsReservePowerSupply.Capacity / opsReservePowerSupply.AssuranceFactor < opsReservePowerSupply.CapacityAlarm)
                    {
                        AddError(opsReservePowerSupply, new CaeCheckErrorObj(string.Format(
                            OpsCoreLocalizationDictionary._0__ЕмкостьБатареиНеДостаточнаДляПитанияВРежиме_Пожар_.GetLocalizedString(),
                            opsReservePowerSupply.TitleName)));
                        hasError = true;
                    }

                    if (opsReservePowerSupply.Capacity / opsReservePowerSupply.AssuranceFactor < opsReservePowerSupply.CapacityStandBy)
                    {
                        AddError(opsReservePowerSupply, new CaeCheckErrorObj(string.Format(
                            OpsCoreLocalizationDictionary._0__ЕмкостьБатареиНеДостаточнаДляПитанияВДежурномРежиме.GetLocalizedString(),
                            opsReservePowerSupply.TitleName)));
                        hasError = true;
                    }

                    if (!hasError)
                    {
                        CountSuccObject++;
                    }
                }
            }
        }

        /// <summary>
        /// CountErrorObject goes up on every call, not once per supply.
        /// </summary>
        private void AddError(IAcadObject powerSupply, CaeCheckErrorObj error)
        {
            error.AddErrorObj(powerSupply);
            ErrorList.Add(error);
            CountErrorObject++;
        }
    }
}
