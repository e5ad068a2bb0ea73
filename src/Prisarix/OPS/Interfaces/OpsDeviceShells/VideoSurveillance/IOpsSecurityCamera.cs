/*
 * Describes a surveillance camera as a device that draws current and has a battery compartment. It
 * exposes its database record, objective lens, focal range, marking strings and the angles, border
 * distances and widths of its observation zone. IVideoObservationZoneCalculator takes a camera and
 * a horizontal angle in radians to build that zone's geometry.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.VideoSurveillance;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;
using Prisarix.SCS;
using Prisarix.Studio.DocCore;
using System.ComponentModel;
using Prisarix.Reflection;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;

/// <summary>
/// These attributes carry localization keys for the camera's captions in the specification and note
/// tables.
/// </summary>
[SpecTable(Text = ObjectLibOpsLocalizationDictionary.kVideoDeviceInSpec
    , Category = ObjectLibOpsLocalizationDictionary.kVideosurveillance)]
[NoteTable(Text = ObjectLibOpsLocalizationDictionary.kIpVideoDevicesName_plural)]
public interface IOpsSecurityCamera : 
     ICurrentProvider
   , IBatteryCompartment
{
    [SpecField(Text = PlatformLocalizationDictionary.DbId)]
    DbOpsSecurityCamera Db { get; }

    /// <summary>
    /// The lens id can be set, but ObjectiveLens itself is read-only.
    /// </summary>
    int ObjectiveLensDbId { get; set; }

    [Property(Text = ObjectLibOpsLocalizationDictionary.kObjectiveLens
        , Category = PlatformLocalizationDictionary.Schema)]
    IOpsObjectiveLens ObjectiveLens { get; }

    double DbMaxFocalDistance { get; }
    double DbMinFocalDistance { get; }


    [Markable(ObjectLibOpsLocalizationDictionary.kControlDeviceName)]
    string MarkControllerDevice { get; }


    [Markable(ObjectLibOpsLocalizationDictionary.kSlaveTrainNumber)]
    string MarkSlaveTrainNumber { get; }


    [Markable(ObjectLibOpsLocalizationDictionary.kTrainNumber)]
    string MarkTrainNumber { get; }


    [Markable(ObjectLibOpsLocalizationDictionary.kAddressTrainNumber)]
    string AddressTrainNumber { get; }


    [Markable(ObjectLibOpsLocalizationDictionary.kSlaveTrainLabel)]
    string MarkSlaveTrainLabel { get; }

    /// <summary>
    /// BetaAngle, Detailing, FocalDistance and Resolution are the settable inputs, while the alpha
    /// angles, border distances and widths can only be read.
    /// </summary>
    double BetaAngle { get; set; }

    double Detailing { get; set; }

    double AlphaHorizontalAngle { get; }

    double AlphaVerticalAngle { get; }

    double NearestBorderDistance { get; }

    double FarthestBorderDistance { get; }

    double NearestBorderWidth { get; }

    double FarthestBorderWidth { get; }
    double FocalDistance { get; set; }

    bool IsShowObservationZone { get; set; }

    /// <summary>
    /// The detection, recognition and identification distances are all read-only.
    /// </summary>
    double DistanceOfDetection { get;  }

    double DistanceOfRecognition { get;  }

    double DistanceOfIdentification { get; }

    int Resolution { get; set; }
}
