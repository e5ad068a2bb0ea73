/*
 * Goes through every master bus device that is also a cabinet and checks that the cabinet and each
 * piece of equipment from GetEquipment have a width, height and depth in their database record.
 * Failures are collected per cabinet and only reported once that cabinet's pass is done, one error
 * per device. CountSuccObject grows inside CheckDimensions, while CountErrorObject grows at report
 * time. Master devices that are not shells are skipped without being counted.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Platform.Localization;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.SCS;

namespace Prisarix.OPS.CheckModule.ShellChecks
{
    /// <summary>
    /// Проверка of the equipment dimensions.
    /// </summary>
    public sealed class OpsShellDimensionsCheck : CaeBaseCheck
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="net">Сеть.</param>
        public OpsShellDimensionsCheck(IAcadNet net) : base(net)
        {
            Text =
                OpsCoreLocalizationDictionary.ПроверкаГабаритовОборудования
                    .GetLocalizedString();
            NameOfCheck =
                OpsCoreLocalizationDictionary.ВБДУказаныГабаритыОборудования
                    .GetLocalizedString();
        }

        /// <inheritdoc/>
        protected override void Check()
        {
            var nodes = AcadNet.Nodes
                .OfType<IBusDevice>()
                .Where(x => x.IsMasterDevice)
                .ToList();

            foreach (var node in nodes)
            {
                if (node is not IOpsShell opsShell)
                {
                    continue;
                }

                // The list is created fresh for each cabinet, so the errors reported below cover
                // only this cabinet and its equipment.
                var errorObjects = new List<IOpsDevice>();
                // The cabinet itself is checked as well as each piece of equipment inside it.
                CheckDimensions(opsShell, errorObjects);
                foreach (var device in opsShell.GetEquipment())
                {
                    CheckDimensions(device, errorObjects);
                }

                // Each failing device gets its own error with only that device attached, so a
                // cabinet with three unsized items adds three errors and three to
                // CountErrorObject.
                foreach (var errorObject in errorObjects)
                {
                    var error = new CaeCheckErrorObj(
                        string.Format(
                            OpsCoreLocalizationDictionary.УУстройства__0__НеЗаданыГабариты
                                .GetLocalizedString(),
                            errorObject.TitleName));
                    error.AddErrorObj(errorObject);
                    ErrorList.Add(error);
                    CountErrorObject++;
                }
            }
        }

        /// <summary>
        /// Fills the caller's collection instead of reporting here. A device with width 600, height
        /// 0 and depth 0 is added once, not once per missing dimension.
        /// </summary>
        private void CheckDimensions(IOpsDevice device,
            ICollection<IOpsDevice> errorObjects)
        {
            // All three dimensions must be strictly positive; a zero in any one of them is
            // reported.
            if (device.Db.DbWidth > 0 && device.Db.DbHeight > 0 &&
                device.Db.DbDepth > 0)
            {
                CountSuccObject++;
            }
            else
            {
                errorObjects.Add(device);
            }
        }
    }
}
