using Prisarix.Acad;
using Prisarix.CAE.Report.RoomExplication;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.ElContours;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.Electrica.AddIn.Reports.RoomExplication
{
    /// <summary>
    /// Расширение для <see cref="RoomExplicationRecord"/> с полями по
    /// для ОБД ВПМО.
    /// </summary>
    [RoomExplTable(Text = WireCommonLocalizationDictionary.ПервичныеДанныеЭлектроустановки)]
    public sealed class ElRoomExplicationRecord : RoomExplicationRecord
    {
        /// <inheritdoc cref="ElRoomExtension"/>
        [RoomExplField(Text = ElsLocalizationDictionary.ПравилаЭлектробезопасности)]
        public ElRoomExtension ElRoomExtension => Room.GetExtension<ElRoomExtension>();
    }
}
