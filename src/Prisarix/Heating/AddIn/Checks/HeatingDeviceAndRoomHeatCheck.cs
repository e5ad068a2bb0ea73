/*
 * Compares each room contour's heat loss with the total calculated heat of the heating devices
 * inside it. Only rooms that carry a heating room extension and contain at least one device take
 * part. Other rooms count neither as success nor as error. A room fails when the device heat falls
 * below 95% of the room's heat, and it then gets an error entry that names and points at the room.
 * Otherwise the room counts as a success.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.Nets.Calc.Extensions;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.AddIn.Checks
{
    /// <summary>
    /// Проверка компенсации теплопотерь отопительными приборами
    /// </summary>
    public sealed class HeatingDeviceAndRoomHeatCheck : CaeBaseCheck
    {
        #region Constructors

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="net">Сеть относительно которой выполняется проверка</param>
        public HeatingDeviceAndRoomHeatCheck(IAcadNet net) : base(net)
        {
            Text = HtAddinLocalizationDictionary.КомпенсацияТеплопотерьПриборамиОтопления.GetLocalizedString();
            NameOfCheck =
                HtAddinLocalizationDictionary.КомпенсацияТеплопотерьПриборамиОтопленияОписание.GetLocalizedString();
        }

        #endregion

        #region Protected members

        /// <summary>
        /// Проверка расхода теплоты в помещении
        /// </summary>
        protected override void Check()
        {
            // Only RoomContour nodes are examined; all other nodes are ignored.
            foreach (var roomContour in AcadNet.Nodes.OfType<RoomContour>())
            {
                var extension = roomContour.GetExtension<HeatingRoomExtension>();
                if (extension != null)
                {
                    // Devices are taken from the room's AreaObjects, so only heating devices
                    // attached to this contour add to its total.
                    var devices = roomContour.AreaObjects.OfType<HeatingReDrawableDevice>().ToList();
                    if (devices.Count !=0)
                    {
                        // The check allows a 5% shortfall. For a room heat of 1000, devices
                        // totalling 950 pass, because 950 < 950 is false, while 949 fails.
                        if (CalcHeatingDevicesHeatPower(devices) < extension.Heat * 0.95)
                        {
                            var errorObj = new CaeCheckErrorObj(string.Format(HtAddinLocalizationDictionary.ТеплопотеряПомещенияБольшеМощностиОтопительныхПриборов_0_.GetLocalizedString(), roomContour.TitleName));
                            errorObj.AddErrorObj(roomContour);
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

        #endregion

        #region Private members

        /// <summary>
        /// Sums the CalculatedDeviceHeat of every device in the list. An empty list would give 0,
        /// but Check only calls this method when the list is non-empty.
        /// </summary>
        private double CalcHeatingDevicesHeatPower(List<HeatingReDrawableDevice> heatingDevices)
        {
            var res = 0.0;
            foreach (var hDevice in heatingDevices)
            {
                res += hDevice.CalculatedDeviceHeat;
            }
            return res;
        }

        #endregion
    }
}
