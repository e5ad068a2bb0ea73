/*
 * Declares the notifier shell and the shared PoE contract. IOpsNotifier combines the Kz
 * protection, multiple marking, consumer section, battery, sound emitter and PoE contracts. It
 * exposes power, a notifier count, read-only sound values, per-frequency levels, a supporting
 * vector and sound zone drawing. Its Db merges two inherited Db members into one IDbOpsNotifier.
 * Its marking strings repeat those of IOpsExecutiveDevice and add one combined marker.
 */
using Prisarix.Acad.Localization;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.Electrica;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Db;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells
{

    [SpecTable(Text = ObjectLibOpsLocalizationDictionary.Ops_Notifier,
               Category = ObjectLibOpsLocalizationDictionary.Notifier_000001)]
    [NoteTable(Text = ObjectLibOpsLocalizationDictionary.Notifier_000001)]
    [OldNoteType("OpsNotifier")]
    public interface IOpsNotifier: IOpsDeviceWithKzProtection, Prisarix.CAE.Module.MarkableService.IMultipleMarkObject,
                                   Electrica.ICaeConsumerSectionObject, IOpsNotifierDbProvider,
                                   IBatteryCompartment, IOpsSoundEmitter, IOpsPoeSupportDevice
    {

        /// <summary>
        /// IOpsNotifier inherits Db from IOpsDevice (DbOpsDevice) and from IOpsNotifierDbProvider
        /// (IDbOpsNotifier). Without this new declaration, an unqualified Db on an IOpsNotifier
        /// would be ambiguous; with it, Db resolves here and returns IDbOpsNotifier.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.obj)]
        new IDbOpsNotifier Db
        {
            get;
        }

        /// <summary>
        /// Settable flag; DrawSoundZone and IsSoundZoneSupported are the declared operations on the
        /// zone itself.
        /// </summary>
        [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.Sound_Zone, Category = ObjectLibOpsLocalizationDictionary.Parameters)]
        bool ShowSoundZone { get; set; }

        /// <summary>
        /// A settable integer, listed in specs under Count2, a different key from its grid label.
        /// </summary>
        [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.Count,
                             Category = ObjectLibOpsLocalizationDictionary.Parameters)]
        [SpecField(Text = ObjectLibOpsLocalizationDictionary.Count2)]
        int NotifiersCount { get; set; }
        /// <summary>
        /// Has none of the grid, spec or note tags that Power carries; IsPowerSPL below is likewise
        /// untagged.
        /// </summary>
        double PowerSerialize { get; set; }
        bool IsPowerSPL { get; }

        [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.Ops_Notifier_NPow,
                             Category = ObjectLibOpsLocalizationDictionary.Parameters)]
        [SpecField(Text = ObjectLibOpsLocalizationDictionary.Ops_Notifier_NPow)]
        [NoteField(Text = ObjectLibOpsLocalizationDictionary.Ops_Notifier_NPow)]
        double Power { get; set; }

        /// <summary>
        /// The sound values from here through SoundLevel are get-only and marked ReadOnly, so they
        /// are outputs for display and specs and are never set through this contract.
        /// </summary>
        [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.UZD_SUM,
                             Category = ObjectLibOpsLocalizationDictionary.Parameters,
                             Description = ObjectLibOpsLocalizationDictionary.UZD_SUM_Description, ReadOnly = true)]
        [SpecField(Text = ObjectLibOpsLocalizationDictionary.Sound_SUM)]
        double SoundSum { get; }

        [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.UZD_MAX,
                             Category = ObjectLibOpsLocalizationDictionary.Parameters,
                             Description = ObjectLibOpsLocalizationDictionary.UZD_MAX_Description, ReadOnly = true)]
#pragma warning disable S1075
        [SpecField(Text = "УЗД(max)")]
#pragma warning restore S1075
        double SoundMax { get; }

        [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.UZD_3M,
                             Category = ObjectLibOpsLocalizationDictionary.Parameters,
                             Description = ObjectLibOpsLocalizationDictionary.UZD_3M_Description, ReadOnly = true)]
        [SpecField(Text = ObjectLibOpsLocalizationDictionary.UZD_3M2)]
        double Sound3m { get; }

        [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.Sound_L_Segment,
                             Category = ObjectLibOpsLocalizationDictionary.Parameters,
                             Description = ObjectLibOpsLocalizationDictionary.Sound_L_Segment, ReadOnly = true)]
        [SpecField(Text = ObjectLibOpsLocalizationDictionary.Sound_L_Segment)]
        double LSegmentLength { get; }

        [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.UZD_Segment,
                             Category = ObjectLibOpsLocalizationDictionary.Parameters,
                             Description = ObjectLibOpsLocalizationDictionary.UZD_3M_Description, ReadOnly = true)]
        [SpecField(Text = "УЗД(L)")]
        double SoundL { get; }

        /// <summary>
        /// Untagged, settable doubles, unlike the read-only tagged sound values around them.
        /// </summary>
        double Ureal { get; set; }
        double Unorm { get; set; }


        [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.Sound_Pressure,
                             Category = ObjectLibOpsLocalizationDictionary.Parameters,
                             Description = ObjectLibOpsLocalizationDictionary.Sound_Pressure_Description, ReadOnly = true)]
        [SpecField(Text = ObjectLibOpsLocalizationDictionary.Sound_Pressure2)]
        string UValuesPrp { get; }

        [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.UZD_Segment_Loss,
                             Category = ObjectLibOpsLocalizationDictionary.Parameters,
                             Description = ObjectLibOpsLocalizationDictionary.UZD_Description, ReadOnly = true)]
        [SpecField(Text = "УЗД(U)")]
        double SoundLossU { get; }

        [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.UZD_Segment_L_Loss,
                             Category = ObjectLibOpsLocalizationDictionary.Parameters,
                             Description = ObjectLibOpsLocalizationDictionary.UZD_Description, ReadOnly = true)]
        [SpecField(Text = ObjectLibOpsLocalizationDictionary.UZD_Segment_L_Loss2)]
        double SoundLevel { get; }


        /// <summary>
        /// Per-frequency lookups whose method names parallel Sound3m, SoundMax and SoundL.
        /// </summary>
        IOpsNotifierFrequencyLevels FrequencyLevels { get; }

        /// <summary>
        /// X and Y are the settable coordinates, while SupportingVector is read-only;
        /// IsUserSupportingVector is the only one of these tagged for the grid.
        /// </summary>
        double SupportingVectorX { get; set; }

        double SupportingVectorY { get; set; }

        Point3d SupportingVector { get; }

        [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.UZD_Supportall_Vertex,
                             Category = ObjectLibOpsLocalizationDictionary.Parameters)]
        bool IsUserSupportingVector { get; set; }


        /// <summary>
        /// Declared with new so that these members, rather than any same-named base ones, carry the
        /// notifier's Markable tags. The keys match IOpsExecutiveDevice, which this interface does
        /// not extend.
        /// </summary>
        [Markable(Text = ObjectLibOpsLocalizationDictionary.Ops_ObjectAdr)]
        new string MarkControlDevice { get; }

        [Markable(Text = ObjectLibOpsLocalizationDictionary.Ops_ObjectAddrController)]
        new string MarkControllerDevice { get; }

        [Markable(Text = ObjectLibOpsLocalizationDictionary.Ops_ObjectLoopAdr)]
        new string MarkSlaveTrainNumber { get; }

        [Markable(Text = ObjectLibOpsLocalizationDictionary.Ops_LabelInLoopSlave)]
        new string MarkSlaveTrainLabel { get; }

        [Markable(Text = ObjectLibOpsLocalizationDictionary.Ops_Label)]
        new string MarkTrainNumber { get; }

        [Markable(Text = ObjectLibOpsLocalizationDictionary.Ops_Object_Address_Marking)]
        new string AddressTrainNumber { get; }

        /// <summary>
        /// The one marking member with no counterpart on IOpsExecutiveDevice.
        /// </summary>
        [Markable(Text = ObjectLibOpsLocalizationDictionary.Ops_ObjectAddrControllerMarkerEnum)]
        string MarkControlDeviceOrControllerOrAmplifier { get; }

        /// <summary>
        /// The default for silent is bound at each call site from the declaration the caller
        /// compiles against, so calls through IOpsNotifier pass false unless they give a value.
        /// </summary>
        void DrawSoundZone(bool silent = false);
        bool IsSoundZoneSupported();
    }


    /// <summary>
    /// Shared by IOpsController, IOpsExecutiveDevice and IOpsNotifier; all three of its members are
    /// read-only.
    /// </summary>
    public interface IOpsPoeSupportDevice
    {
        string DbDeviceName { get; }
        bool IsPoE { get; }
        double PoePower { get; }
    }

}
