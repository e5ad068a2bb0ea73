using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;

namespace Prisarix.OPS.Db.DbTables.VideoSurveillance;

/// <summary>
/// Catalogue record of a security camera: its kind, resolution, matrix and focal range.
/// </summary>
[DataType(Name = "DbOpsSecurityCamera", Text = ObjectLibOpsLocalizationDictionary.OpsSecurityCamera)]
[ItemSerializable]
public class DbOpsSecurityCamera : DbOpsDevice
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// Kind of camera; a complex camera is assembled from a body, a lens and a housing.
    /// </summary>
    [DataFieldPrimitive(Name = "CameraType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(200)]
    public OpsCameraTypeEnum CameraType { get; set; }

    /// <summary>
    /// Largest horizontal resolution of the camera, pixels.
    /// </summary>
    [DataFieldPrimitive(Name = "Resolution", Text = ObjectLibOpsLocalizationDictionary.Resolution, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(201)]
    public int Resolution { get; set; }

    /// <summary>
    /// Shortest focal distance of the built-in lens, mm.
    /// </summary>
    [DataFieldPrimitive(Name = "MinFocalDistance", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(202)]
    public double MinFocalDistance { get; set; }

    /// <summary>
    /// Longest focal distance of the built-in lens, mm.
    /// </summary>
    [DataFieldPrimitive(Name = "MaxFocalDistance", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(203)]
    public double MaxFocalDistance { get; set; }

    /// <summary>
    /// Matrix of the camera; null when not given.
    /// </summary>
    [DataFieldParent(Name = "MatrixParameters", Category = PlatformLocalizationDictionary.General, HasResetMenuItem = true)]
    [PropertyOrder(210)]
    public DbOpsCameraMatrix MatrixParameters { get; set; }

    /// <summary>
    /// True for a complex camera, whose lens and housing are separate records.
    /// </summary>
    public bool IsComplexCamera() => CameraType == OpsCameraTypeEnum.Complex;
}
