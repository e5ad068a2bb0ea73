/*
 * Finds cables with no resistance set, on two kinds of owners: master bus device slot sockets and
 * bus box contact groups. Check picks only items that have slaves and a non-empty cord of the
 * Night type. It then compares the cord's Zr with zero within an epsilon. A zero value adds one
 * error object tied to the device or box and raises CountErrorObject; any other value raises
 * CountSuccObject. Items that fail the filter add to neither total.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.Common.Extensions;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Static;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.SCS;

namespace Prisarix.OPS.CheckModule
{
    /// <summary>
    /// Проверка сопротивлений кабелей
    /// </summary>
    public sealed class OpsCordResistanceCheck : CaeBaseCheck
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public OpsCordResistanceCheck(IAcadNet net)
            : base(net)
        {
            Text = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.ПроверкаСопротивленийКабелей);
            NameOfCheck = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.ДляВсехИспользуемыхКабелейЗаданоСопротивление);
        }

        protected override void Check()
        {
            // Only devices flagged as master are scanned, and their sockets come from
            // GetMasterSlotSockets.
            foreach (var device in AcadNet.Nodes.OfType<IBusDevice>().Where(x => x.IsMasterDevice))
            {
                // The else below pairs with the Zr test, so a socket with no slaves, no cord or
                // another cord type adds no count at all.
                foreach (var socket in device.GetMasterSlotSockets())
                    if (socket.SlaveList.Count != 0 &&
                        !socket.UsingCord.IsEmptyDbRef() &&
                        socket.UsingCord.Db.EnvType == CordTypeEnum.Night)
                        if (socket.UsingCord.Db.Zr.EqualsWithEpsilon(0d))
                        {
                            // The message names the socket, device and cord, but only the device
                            // is attached to the error object.
                            var errorObj = new CaeCheckErrorObj(string.Format(LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.УКабеля__0__Устройства__1__НеЗаданоСопротивление_Кабель__2___), socket.TitleName, device.TitleName, socket.UsingCord.Db.DbName));
                            errorObj.AddErrorObj(device);
                            ErrorList.Add(errorObj);
                            CountErrorObject++;
                        }
                        else
                        {
                            CountSuccObject++;
                        }
            }

            // Box contact groups go through the same filter and counting as the sockets above.
            foreach (var box in AcadNet.GetNodes<IOpsBusBox>())
            {
                foreach (var group in box.GetBoxContactGroup())
                    if (group.SlaveList.Count != 0 && !group.UsingCord.IsEmptyDbRef() &&
                        group.UsingCord.Db.EnvType == CordTypeEnum.Night)
                        if (group.UsingCord.Db.Zr.EqualsWithEpsilon(0d))
                        {
                            // Unlike the socket message, this one gives no cord name, only the
                            // group and box titles.
                            var errorObj =
                                new CaeCheckErrorObj(string.Format(
                                    LocalizationManagerExtension.GetLocalizedString(
                                        OpsCoreLocalizationDictionary.УКабеляГруппыКонтактов__0__РаспределительнойКоробки__1__НеЗаданоСопротивление_),
                                    group.TitleName, box.TitleName));
                            errorObj.AddErrorObj(box);
                            ErrorList.Add(errorObj);
                            CountErrorObject++;
                        }
                        else
                        {
                            CountSuccObject++;
                        }
            }
        }
    }
}
