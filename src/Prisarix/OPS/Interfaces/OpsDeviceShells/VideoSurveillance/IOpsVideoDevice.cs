/*
 * Declares a video device that joins the control-device, OPS-device and synchronized-device
 * contracts. It adds a settable control device number and exposes its database record to the
 * specification.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.OPS.Db.DbTables.VideoSurveillance;
using Prisarix.OPS.Interfaces.Services;
using Prisarix.Reflection;
using Prisarix.SCS;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;

[SpecTable(Text = Localization.ObjectLibOpsLocalizationDictionary.kVideosurveillaceDevicesSpecification_plural
    , Category = Localization.ObjectLibOpsLocalizationDictionary.kVideosurveillance)]
public interface IOpsVideoDevice :
     IControlDevice
    ,IOpsDevice
    ,ISynchronizedDevice
{
    /// <summary>
    /// One localization key labels both the property-grid entry and the marking.
    /// </summary>
    [Property(Text = Localization.ObjectLibOpsLocalizationDictionary.kControlDeviceNumber
        , Category = PlatformLocalizationDictionary.Schema)]
    [Markable(Localization.ObjectLibOpsLocalizationDictionary.kControlDeviceNumber)]
    public string ControlDeviceNumber { get; set; }


    /// <summary>
    /// БД устройства
    /// </summary>
    [SpecField(Text = PlatformLocalizationDictionary.DbId)]
    DbOpsVideoDevice Db { get; }
}
