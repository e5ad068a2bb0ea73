using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;

namespace Prisarix.OPS.Db.DbTables.DbDevices;

/// <summary>
/// Catalogue record of a notifier (sound, light, voice): its kind, sound levels by frequency band, power
/// and how it is mounted.
/// </summary>
[DataType(Name = "DbOpsNotifier", Text = ObjectLibOpsLocalizationDictionary.Notifier)]
[ItemSerializable]
public class DbOpsNotifier : DbOpsDevice, IDbOpsNotifier
{
    /// <summary>
    /// The empty record of this table, shared by every instance; DbEmptyObjectManager sets it.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// Kind of notifier.
    /// </summary>
    [DataFieldPrimitive(Name = "NotifierType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(200)]
    public OpsNotifierTypeEnum NotifierType { get; set; }

    /// <summary>
    /// Alarm system the notifier belongs to.
    /// </summary>
    [DataFieldPrimitive(Name = "NotifierSystemType", Text = ObjectLibOpsLocalizationDictionary.NotifierSystemType, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(201)]
    public OpsNotifierSystemTypeEnum NotifierSystemType { get; set; }

    /// <summary>
    /// How the notifier is mounted.
    /// </summary>
    [DataFieldPrimitive(Name = "MountType", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(202)]
    public OpsNotifierMountType MountType { get; set; }

    /// <summary>
    /// Sound level at 1000 Hz, dB at 1 m.
    /// </summary>
    [DataFieldPrimitive(Name = "SoundLevel", Text = ObjectLibOpsLocalizationDictionary.SoundLevel, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(203)]
    public double SoundLevel { get; set; }

    /// <summary>
    /// The notifier's own sound level: the 1000 Hz level.
    /// </summary>
    public double NoiseLevel => SoundLevel;

    /// <summary>
    /// Sound level at 500 Hz, dB at 1 m; zero or less means not given.
    /// </summary>
    [DataFieldPrimitive(Name = "SoundLevel500", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(204)]
    public double SoundLevel500 { get; set; }

    /// <summary>
    /// Sound level at 2000 Hz, dB at 1 m; zero or less means not given.
    /// </summary>
    [DataFieldPrimitive(Name = "SoundLevel2000", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(205)]
    public double SoundLevel2000 { get; set; }

    /// <summary>
    /// Sound level at 4000 Hz, dB at 1 m; zero or less means not given.
    /// </summary>
    [DataFieldPrimitive(Name = "SoundLevel4000", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(206)]
    public double SoundLevel4000 { get; set; }

    /// <summary>
    /// Largest sound level the notifier gives, dB at 1 m.
    /// </summary>
    [DataFieldPrimitive(Name = "MaxSoundLevel", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(207)]
    public double MaxSoundLevel { get; set; }

    /// <summary>
    /// Largest power of the notifier, W.
    /// </summary>
    [DataFieldPrimitive(Name = "Power", Text = PlatformLocalizationDictionary.Power, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(208)]
    public double Power { get; set; }

    /// <summary>
    /// Smallest power the notifier can be set to, W.
    /// </summary>
    [DataFieldPrimitive(Name = "MinPower", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(209)]
    public double MinPower { get; set; }

    /// <summary>
    /// Angle of the cone the notifier sounds into, degrees; 360 sounds all round.
    /// </summary>
    [DataFieldPrimitive(Name = "ConeAngle", Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(210)]
    public double ConeAngle { get; set; } = 360;

    /// <summary>
    /// True for a notifier that gives sound or speech; a light-only notifier (pointer, panel) gives no
    /// sound level.
    /// </summary>
    public bool IsSoundNotifier => NotifierType switch
    {
        OpsNotifierTypeEnum.Light or OpsNotifierTypeEnum.LIGHT or OpsNotifierTypeEnum.Pointer
            or OpsNotifierTypeEnum.ImpulsePointer or OpsNotifierTypeEnum.Panel or OpsNotifierTypeEnum.ZoneBorder
            or OpsNotifierTypeEnum.VIBRO => false,
        _ => true
    };
}
