/*
 * Holds the data for an annunciator device: it exposes marking strings, acts as a slave on a port,
 * and sits on the bus through its database record. Most marking properties just pass on results
 * from helpers in the base class, such as GetMarkOfControlDevice and GetSlaveTrainNumber.
 * MarkControlDevice is the exception and calls OpsDeviceMethods instead. The slave-facing members
 * get their values from the database reference and from the slot sockets among the object's
 * children.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Common.Guard;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Static;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.OPS.Impl.Devices.DevicesData;

public class OpsAnnunciatorData : OpsDeviceData, IOpsAnnunciator, IPortSlave
{
    public const int Version = 4;

    public OpsAnnunciatorData(IAcadNet net)
        : base(net)
    {
    }

    public DbOpsAnnunciator Db
    {
        get
        {
            // The `as` cast gives null when DbRef is not a DbOpsAnnunciator, so callers must check
            // for null.
            return DbRef as DbOpsAnnunciator;
        }
    }

    [UgoProperty]
    [PropertyOrder(122)]
    [Property(Text = ObjectLibOpsLocalizationDictionary.ProtectedObjectProps, Category = PlatformLocalizationDictionary.General)]
    public string ProtectionObject { get; set; }

    public string MarkControlDevice
    {
        get
        {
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

    public string MarkControlDeviceMarkControllerDevice
    {
        get
        {
            return OpsDeviceMethods.MarkControlDeviceMarkControllerDevice(this);
        }
    }

    public string MarkSlaveTrainNumber
    {
        get
        {
            return GetSlaveTrainNumber();
        }
    }

    public string AddressTrainNumber
    {
        get
        {
            return DeviceAddressPrp;
        }
    }

    public string MarkSlaveTrainLabel
    {
        get
        {
            return  GetSlaveTrainLabel();
        }
    }

    public string MarkTrainNumber
    {
        get
        {
            return TrainNumberForMarkingStr;
        }
    }

    public virtual string SlaveDbName
    {
        get
        {
            // The database reference comes first. If it exists, its DbName is returned, and a null
            // or empty name gives "" rather than TitleName. TitleName is used only when the
            // reference itself is null.
            if (((IRefToDb)this).RefToDb != null)
            {
                string name = ((IRefToDb)this).RefToDb.DbName;

                if (string.IsNullOrEmpty(name))
                {
                    return string.Empty;
                }

                return name;
            }

            return TitleName;
        }
    }

    public virtual object SlaveOwner
    {
        get
        {
            return this;
        }
    }

    CwColor IPortSlave.TextColor
    {
        get
        {
            // The colour shows how the slave is connected. It is black unless there is exactly one
            // slot-socket child (zero or two sockets both give black), magenta when that single
            // socket has no Master, and green when it has one.
            var socketList = GetChildren<IOpsSlotSocket>();

            if (socketList.Count != 1)
            {
                return CwColors.Black;
            }

            if (socketList[0].Master == null)
            {
                return CwColors.Magenta;
            }

            return CwColors.Green;
        }
    }

    public override bool IsCanAddToObj
    {
        get
        {
            // This device cannot be added to another object, but IsCanReplaceObj below allows it
            // to replace one.
            return false;
        }
    }

    public bool IsCanReplaceObj
    {
        get
        {
            return true;
        }
    }

    IDbObject IBusDevice.Db
    {
        get
        {
            // The explicit IBusDevice.Db reads the base-class property, not the typed Db above, so
            // it does not go through the DbOpsAnnunciator cast.
            return base.Db;
        }
    }
}
