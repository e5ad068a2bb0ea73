/*
 * Shell for the bus end device. It is registered as UGO type 5008, created as a bus device and
 * mapped to DbOpsBusEndDevice, whose record it exposes through Db. It supplies its own empty
 * record reference, image and localized category. Its marking strings come from base-class helpers
 * and OpsDeviceMethods. OpsSlotSocketSlavesResolver discards any IOpsBusEndDevice, so this device
 * never appears in a resolved slave list.
 */
using System;
using Prisarix.Data;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db.DbTables.DbObjects;
using Prisarix.OPS.Localization;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.SCS;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Impl.Devices;

/// <inheritdoc cref="IOpsBusEndDevice"/>
[Acad.UgoType(5008, Version = Version, Text = (ObjectLibOpsLocalizationDictionary.BUS_END_DEVICE)), MainImplementedInterface(typeof(IOpsBusEndDevice), DeviceCreateType.IsBus), DbMapType(typeof(DbOpsBusEndDevice))]
public sealed class OpsBusEndDevice : OpsDevice, IOpsBusEndDevice
{
    /// <summary>
    /// Версия объекта
    /// </summary>
    public const int Version = 19;

    /// <inheritdoc />
    public OpsBusEndDevice([NotNull] IAcadNet net) : base(net)
    {
    }

    /// <inheritdoc cref="IOpsBusEndDevice.Db"/>
    public DbOpsBusEndDevice Db => DbRef as DbOpsBusEndDevice;

    /// <inheritdoc />
    protected override IDbObject EmptyDbRef()
    {
        // The override returns the empty reference defined on DbOpsBusEndDevice, so the empty case
        // belongs to this device's own record type.
        return DbOpsBusEndDevice.EmptyObjRef;
    }

    /// <inheritdoc />
    public override Enum Image => OpsImages.OpsImages.BusEndDevice;

    /// <inheritdoc />
    public override bool IsDictate => false;

    #region IOpsMultiLetterCodeProvider

    /// <inheritdoc />
    public string MarkControlDevice => Prisarix.OPS.Static.OpsDeviceMethods.MarkControlDevice(this).MarkDevice;

    /// <inheritdoc />
    public string MarkControllerDevice => GetMarkOfControlDevice();

    /// <inheritdoc />
    public string MarkSlaveTrainNumber => GetSlaveTrainNumber();

    /// <inheritdoc />
    public string MarkSlaveTrainLabel => GetSlaveTrainLabel();

    /// <inheritdoc />
    public string MarkTrainNumber => TrainNumberForMarkingStr;

    /// <inheritdoc />
    public string AddressTrainNumber => DeviceAddressPrp;

    #endregion

    /// <inheritdoc />
    public override string Category => ObjectLibOpsLocalizationDictionary.BUS_END_DEVICE.GetLocalizedString();

    #region IOpsDevice Members

    /// <inheritdoc />
    string IOpsDevice.ObjectLabel
    {
        // Reads and writes through IOpsDevice go to the inherited ObjectLabel, so both paths share
        // one value.
        get { return ObjectLabel; }
        set { ObjectLabel = value; }
    }

    #endregion

    #region IBusDevice

    /// <inheritdoc />
    IDbObject IBusDevice.Db => base.Db;

    #endregion
}
