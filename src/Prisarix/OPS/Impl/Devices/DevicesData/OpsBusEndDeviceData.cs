/*
 * Holds the data for a bus end device that connects to the bus. It maps to its own database type
 * and has its own symbol and image. Its marking properties pass on results from base-class
 * helpers, except MarkControlDevice, which takes the MarkDevice part of the result from
 * OpsDeviceMethods.MarkControlDevice.
 */
using System;
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.DbObjects;
using Prisarix.OPS.Impl.Devices.BoxStuff;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsImages;
using Prisarix.OPS.Static;
using Prisarix.Platform.Localization;
using Prisarix.SCS;

namespace Prisarix.OPS.Impl.Devices.DevicesData;

[DbMapType(typeof(DbOpsBusEndDevice))]
[UgoType(5049, Version = Version, Text = ObjectLibOpsLocalizationDictionary.ConnectingDevices)]
public sealed class OpsBusEndDeviceData : OpsDeviceData, IOpsBusEndDevice
{
    public const int Version = 4;

    public OpsBusEndDeviceData(IAcadNet net)
        : base(net)
    {
    }

    public DbOpsBusEndDevice Db
    {
        get
        {
            // The `as` cast gives null when DbRef is not a DbOpsBusEndDevice.
            return DbRef as DbOpsBusEndDevice;
        }
    }

    protected override IDbObject EmptyDbRef()
    {
        // Supplies the empty reference for this device's own database type.
        return DbOpsBusEndDevice.EmptyObjRef;
    }

    public override object SelectUgoOpsDeviceData()
    {
        return GetUgoName(typeof(OpsBusEndDevice));
    }

    public override Enum Image
    {
        get
        {
            return OpsImages.OpsImages.End;
        }
    }


    public string MarkControlDevice
    {
        get
        {
            // Only the MarkDevice member of the helper's result is used.
            return OpsDeviceMethods.MarkControlDevice(this).MarkDevice;
        }
    }

    public string MarkControllerDevice
    {
        get
        {
            return GetMarkOfControlDevice();
        }
    }

    public string MarkSlaveTrainNumber
    {
        get
        {
            return GetSlaveTrainNumber();
        }
    }

    public string MarkSlaveTrainLabel
    {
        get
        {
            return GetSlaveTrainLabel();
        }
    }

    public string MarkTrainNumber
    {
        get
        {
            return TrainNumberForMarkingStr;
        }
    }

    public string AddressTrainNumber
    {
        get
        {
            return DeviceAddressPrp;
        }
    }

    public string Category
    {
        get
        {
            // The category is localized with the same key as the UgoType text, so both show the
            // same caption.
            return ObjectLibOpsLocalizationDictionary.ConnectingDevices.GetLocalizedString();
        }
    }

    IDbObject IBusDevice.Db
    {
        get
        {
            // The explicit IBusDevice.Db reads the base-class property, not the typed Db above.
            return base.Db;
        }
    }

}
