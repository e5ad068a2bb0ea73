/*
 * Models a controlled OPS device bound to a net, with its data held in a DbOpsExecutiveDevice
 * record reached through the base class's DbRef. Most properties read that record: standby and
 * alarm currents for ICurrentProvider, supply flags, battery count, PoE values and the device
 * name. Marking strings come from OpsDeviceMethods and base-class helpers. The tooltip combines
 * the label, channel details, database name, an optional control-device line and the mounting
 * height. A battery is chosen by database id and looked up among the net's database objects each
 * time it is read.
 */
using System;


using System.ComponentModel;

using System.Text;

using Prisarix.Acad;


using Prisarix.CAE.Model;

using Prisarix.CAE.Project;

using Prisarix.Data;

using Prisarix.Data.UI;

using Prisarix.Electrica;

using Prisarix.Kit;

using Prisarix.Kit.Reflection;

using Prisarix.ObjectLib.WireCommon.Db.Localization;

using Prisarix.ObjectLib.WireCommon.IFaces;

using Prisarix.OPS.Attributes;




using Prisarix.OPS.Db.DbTables.DbDevices;




using Prisarix.OPS.Interfaces;


using Prisarix.OPS.Interfaces.OpsDeviceShells;

using Prisarix.OPS.Interfaces.OpsSubjectArea;


using Prisarix.OPS.Localization;


using Prisarix.OPS.Static;

using Prisarix.Platform;

using Prisarix.Platform.Localization;

using Prisarix.Reflection;

using Prisarix.SCS;



using Prisarix.Utils;



namespace Prisarix.OPS.Impl.Devices;



/// <summary>

/// Класс реализующий управляемое ОПС устройство.

/// </summary>

[MainImplementedInterface(
    typeof(IOpsExecutiveDevice),
    DeviceCreateType.Executive | DeviceCreateType.Control

)]
[DbMapType(typeof(DbOpsExecutiveDevice))]
[UgoType((int)AcadUgoDatabaseTypes.OpsExecutiveDevice, Version = Version, Text = ObjectLibOpsLocalizationDictionary
    .OpsExecutiveDeviceName)]
public sealed class OpsExecutiveDevice : OpsDevice, IOpsExecutiveDevice, ICurrentProvider
{
    /// <summary>
    /// Hides the base Version with this type's own value; the UgoType attribute on the class reads
    /// this constant.
    /// </summary>
    public new const int Version = 20;



    public OpsExecutiveDevice(IAcadNet net) : base(net)
    {

    }



    /// <summary>

    ///     Объект БД для управляемого ОПС устройства.

    /// </summary>

    public DbOpsExecutiveDevice Db => DbRef as DbOpsExecutiveDevice;



    /// <summary>
    /// Gives the base class this type's own empty record instead of a generic one.
    /// </summary>
    protected override IDbObject EmptyDbRef()
    {

        return DbOpsExecutiveDevice.EmptyObjRef;

    }



    public override bool IsDictate => false;



    /// <summary>
    /// Any slot socket makes the device a master regardless of the base rule; with zero sockets the
    /// base property decides.
    /// </summary>
    public override bool IsMasterDevice
        => SlotSockets.Count > 0 ? true : base.IsMasterDevice;



    /// <summary>
    /// Reports false when no record is bound.
    /// </summary>
    public override bool GetAutonomousMode() => Db?.IsStandAloneMode ?? false;



    public string MarkControlDevice
        => OpsDeviceMethods.MarkControlDevice((IOpsDevice)this).MarkDevice;



    public string MarkControllerDevice => GetMarkOfControlDevice();



    public string MarkSlaveTrainNumber => GetSlaveTrainNumber();



    public string MarkSlaveTrainLabel => GetSlaveTrainLabel();



    public string MarkTrainNumber => TrainNumberForMarkingStr;



    public string AddressTrainNumber => DeviceAddressPrp;



    public override string Category

        => LocalizationManagerExtension.GetLocalizedString<ObjectLibOpsLocalizationDictionary>(
            ObjectLibOpsLocalizationDictionary.ExecutiveDeviceCategory);



    /// <summary>
    /// Builds the tooltip from the label, the channel, the database name and the mounting height,
    /// always in that order.
    /// </summary>
    protected override string GetTooltipString()
    {
        StringBuilder res = new();

        _ = res.Append(Label + "\n");

        AppendCanalTooltip(res);

        _ = res.AppendFormat(
            LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(
                WireCommonLocalizationDictionary.DeviceNameTooltipFormat),
            Db.DbName);

        _ = res.AppendLine();

        // The control-device line is added only when GetMasterStr returns non-empty text, so a
        // device with no master shows no empty line.
        var masterText = GetMasterStr();

        if (!string.IsNullOrEmpty(masterText))

            _ = res.AppendFormat(
                LocalizationManagerExtension.GetLocalizedString<ObjectLibOpsLocalizationDictionary>(
                    ObjectLibOpsLocalizationDictionary.ControlDevTooltipFormat) + "\n",
                masterText);

        _ = res.AppendFormat(
            LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(
                WireCommonLocalizationDictionary.MountingHeightTooltipFormat),
            MountingHeightMm);

        // The mounting-height line is last and gets no trailing newline.
        return res.ToString();

    }



    #region Реализация IOpsCell

    public override bool IsCanReplaceObj => true;



    public override Enum Image => OpsImages.OpsImages.DeviceExecutive;

    #endregion Реализация IOpsCell



    /// <summary>
    /// An unbound record yields zero standby current.
    /// </summary>
    double ICurrentProvider.IstandBy => Db?.DutyCurrent ?? 0;



    /// <summary>
    /// An unbound record yields zero alarm current.
    /// </summary>
    double ICurrentProvider.Ialarm => Db?.FireCurrent ?? 0;



    /// <summary>
    /// With no record, train supply is assumed, while IsBatterySupply below is false in that case.
    /// </summary>
    public bool IsTrainSupply => Db == null || Db.TrainSupply;



    public bool IsBatterySupply => Db != null && Db.IsBatterySupply;



    /// <summary>
    /// Equals IsBatterySupply, so a battery-supplied device always reports having batteries.
    /// </summary>
    public bool HasBatteries => IsBatterySupply;



    /// <summary>
    /// Only the integer id is stored; the editor and converter limit the choice to
    /// DbOpsStorageBattery records.
    /// </summary>
    [UgoProperty]

    [PropertyOrder(105)]

    [Property(
        Text = ObjectLibOpsLocalizationDictionary.BatteryIdName,
        Category = ObjectLibOpsLocalizationDictionary.OtherCategory,

        HasResetMenuItem = true,

        EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>))]

    [TypeConverter(typeof(DbIdConverter<DbOpsStorageBattery>))]
    public int BatteryDbId { get; set; }



    /// <summary>
    /// Resolved again on each read; gives null when the id is not found or the object is not a
    /// DbOpsStorageBattery.
    /// </summary>
    public DbOpsStorageBattery Battery
        => Net.DatabaseObjects.GetDataObject(typeof(DbOpsStorageBattery), BatteryDbId)?.Object as DbOpsStorageBattery;



    /// <summary>
    /// Read-only count taken from the device record, not from the selected Battery.
    /// </summary>
    [PropertyOrder(106)]

    [Property(
        Text = ObjectLibOpsLocalizationDictionary.BatteryOnDeviceName,
        Category = ObjectLibOpsLocalizationDictionary.OtherCategory,

        ReadOnly = true)]

    public int BatteryCount => Db.BatteryCount;



    public string DbDeviceName => Db.DbName;



    /// <summary>
    /// Both PoE values come straight from the device record.
    /// </summary>
    public bool IsPoE => Db.IsPoE;

    public double PoePower => Db.PoePower;

}
