/*
 * Goes through every master bus device that is also a cabinet and checks that each piece of
 * equipment from GetEquipment has a UgoId that is not null. Unlike the dimensions check, the
 * cabinet's own UgoId is not checked. Devices without one are gathered per cabinet and reported
 * after that cabinet's equipment has been walked.
 */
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
    /// Проверка on the presence of the UGO in the equipment.
    /// </summary>
    public sealed class OpsShellUgoCheck : CaeBaseCheck
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="net">Сеть.</param>
        public OpsShellUgoCheck(IAcadNet net) : base(net)
        {
            Text =
                OpsCoreLocalizationDictionary.ПроверкаУгоОборудования.
                    GetLocalizedString();
            NameOfCheck =
                OpsCoreLocalizationDictionary.ПроверкаЧтоУОборудованияВШкафахЗаданыУго
                    .GetLocalizedString();
        }

        /// <inheritdoc/>
        protected override void Check()
        {
            // Only master devices are taken, so non-master bus devices are neither checked nor
            // counted.
            var nodes = AcadNet.Nodes
                .OfType<IBusDevice>()
                .Where(x => x.IsMasterDevice)
                .ToList();

            foreach (var node in nodes)
            {
                // Master devices that are not shells count neither as success nor as error.
                if (node is not IOpsShell shell)
                {
                    continue;
                }

                var errorObjects = new List<IOpsDevice>();

                // Equipment with a null symbol id is reported; each device counts as either one
                // success or one error.
                foreach (var device in shell.GetEquipment())
                {
                    if (device.UgoId.IsNull)
                    {
                        errorObjects.Add(device);
                    }
                    else
                    {
                        CountSuccObject++;
                    }
                }

                // Each gathered device becomes its own error naming it, with that device attached
                // as the error object.
                foreach (var errorObject in errorObjects)
                {
                    var error = new CaeCheckErrorObj(string.Format(
                        OpsCoreLocalizationDictionary.НеНайденоУГО__0_.
                            GetLocalizedString(), errorObject.TitleName));
                    error.AddErrorObj(errorObject);
                    ErrorList.Add(error);
                    CountErrorObject++;
                }
            }
        }
    }
}
