/*
 * Row type for the address table. Its properties are exposed to the report schema through
 * OpsAddressTableFieldAttribute. Name and ProtectionObject are derived from Device, while Contour
 * is stored as given.
 */
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.AddIn.Localization;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Attributes.Reports;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Reports;

[OpsAddressTableAttribute(Text = OpsAddinLocalizationDictionary.ЗаписьТаблицыАдресов)]
public class OpsAddressTableRecord
{
    #region Свойства

    [OpsAddressTableFieldAttribute(Text = OpsAddinLocalizationDictionary.Устройство)]
    public IOpsDevice Device { get; set; }

    [OpsAddressTableFieldAttribute(Text = WireCommonLocalizationDictionary.Контур)]
    public RoomContour Contour { get; set; }

    private string _name;

    [OpsAddressTableFieldAttribute(Text = PlatformLocalizationDictionary.NAME)]
    public string Name
    {
        get
        {
            // A null or empty stored name falls back to the device label. Setting Name to ""
            // therefore brings the fallback back, and with no device the stored value is returned
            // as is.
            if (string.IsNullOrEmpty(_name) && Device != null)
            {
                return Device.Label;
            }

            return _name;
        }
        set { _name = value; }
    }

    [OpsAddressTableFieldAttribute(Text = ObjectLibOpsLocalizationDictionary.ОбъектОхраны)]
    public string ProtectionObject
    {
        get
        {
            // Only IOpsAnnunciator devices carry this value. Other devices, or a null Device, give
            // an empty string rather than null.
            var annunciator = Device as IOpsAnnunciator;
            if (annunciator == null)
            {
                return string.Empty;
            }

            return annunciator.ProtectionObject;
        }
    }

    #endregion
}
