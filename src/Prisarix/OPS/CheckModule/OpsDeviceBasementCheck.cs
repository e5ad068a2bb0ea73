/*
 * Reports devices that need a base but have none chosen. HasBase decides whether a device is
 * checked at all. A null SensorBase then adds one error naming the device and raises
 * CountErrorObject, while a set base raises CountSuccObject.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.CheckModule
{
    /// <summary>
    /// Проверка базовых оснований
    /// </summary>
    public sealed class OpsDeviceBasementCheck : CaeBaseCheck
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public OpsDeviceBasementCheck(IAcadNet net)
            : base(net)
        {
            Text = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.ПроверкаБазовыхОнований);
            NameOfCheck = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.ПроверкаНаличияБазовыхОснованийДляУстройств);
        }

        protected override void Check()
        {
            foreach (var device in AcadNet.GetNodes<IOpsDeviceWithBasement>())
            {
                // Devices without a base requirement add to neither count.
                if (!device.HasBase)
                    continue;

                if (device.SensorBase == null)
                {
                    // The device itself is attached to the error object.
                    var errorObj = new CaeCheckErrorObj(string.Format(LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.ДляУстройства_0_НеЗаданоБазовоеОснование), device.TitleName));
                    errorObj.AddErrorObj(device);
                    ErrorList.Add(errorObj);
                    CountErrorObject++;
                }
                else
                    CountSuccObject++;
            }
        }
    }
}
