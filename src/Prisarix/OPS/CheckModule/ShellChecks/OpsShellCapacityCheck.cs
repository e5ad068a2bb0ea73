/*
 * Checks that equipment fits inside its cabinet shell with the required clearances. Check selects
 * the master bus devices that are shells and tests each piece of equipment against the shell's
 * width, depth and height, minus a clearance taken twice. Every device that fits adds one success,
 * and every device that does not becomes its own error naming the device and the shell.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Platform.Localization;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.SCS;

namespace Prisarix.OPS.CheckModule.ShellChecks
{
    public sealed class OpsShellCapacityCheck : CaeBaseCheck
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="net">Сеть.</param>
        public OpsShellCapacityCheck(IAcadNet net) : base(net)
        {
            Text =
                OpsCoreLocalizationDictionary.ПроверкаВместимости.GetLocalizedString();
            NameOfCheck =
                OpsCoreLocalizationDictionary.СоответствиеГабаритовШкафаИГабаритовОборудованияСДопуском
                    .GetLocalizedString();
        }

        /// <inheritdoc/>
        protected override void Check()
        {
            // Master devices are taken from all network nodes and then filtered down to shells in
            // the loop below.
            var enumerable = AcadNet.Nodes
                .OfType<IBusDevice>()
                .Where(x => x.IsMasterDevice)
                .ToList();

            foreach (var node in enumerable)
            {
                if (node is not IOpsShell shell)
                {
                    continue;
                }

                var errorObjects = new List<IOpsDevice>();

                foreach (var device in shell.GetEquipment())
                {
                    CheckCapacityDimensions(shell, device, errorObjects);
                }

                // Errors are created after all of a shell's equipment has been checked, with one
                // error and one error count per oversized device.
                foreach (var errorObject in errorObjects)
                {
                    var error = new CaeCheckErrorObj(
                        string.Format(
                            OpsCoreLocalizationDictionary.ГабаритыУстройства__0__ПревышаютРазмерыШкафа__1__а
                                .GetLocalizedString(), errorObject.TitleName, shell.TitleName));
                    error.AddErrorObj(errorObject);
                    ErrorList.Add(error);
                    CountErrorObject++;
                }
            }
        }

        private void CheckCapacityDimensions(IOpsShell shell, IOpsDevice device,
            ICollection<IOpsDevice> errorObjects)
        {
            // The clearance is doubled because it applies on both sides. With a shell width of 600
            // and a limit of 50, a device must be narrower than 500.
            var shellHorizontalLimitDoubled =
                2 * shell.HorizontalLimitBetweenShellAndDevice;

            // The horizontal clearance limits both width and depth, and the vertical limit limits
            // height. The comparisons are strict, so a device exactly at the limit fails. The
            // shell's dimensions are read through a cast of its Db to DbOpsDevice.
            if (device.Db.DbWidth < ((DbOpsDevice)shell.Db).DbWidth - shellHorizontalLimitDoubled &&
                device.Db.DbDepth < ((DbOpsDevice)shell.Db).DbDepth - shellHorizontalLimitDoubled &&
                device.Db.DbHeight <
                ((DbOpsDevice)shell.Db).DbHeight - 2 * shell.VerticalLimitBetweenDevices)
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
