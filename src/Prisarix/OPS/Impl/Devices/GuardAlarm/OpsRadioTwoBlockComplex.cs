/*
 * Groups the radio two-block devices into one drawing complex that also acts as a port slave and a
 * room slave. Label is mirrored into TitleName, which is also reported as the slave name. The
 * complex breaks itself up once a removal leaves it with one member object or none.
 */
using System;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.FireProtectionZone;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Utils.Collections;
using Prisarix.Reflection;

namespace Prisarix.OPS.Impl.Devices.GuardAlarm;

[UgoType(VisNet.OPS_DEV_RTBUS,
    Text = ObjectLibOpsLocalizationDictionary.OpsRadioTwoBlockComplex,
    Version = OpsRadioTwoBlockComplex.Version,
    IsVisibleInUgoEditor = false)]
[MainImplementedInterface(typeof(IOpsRadioTwoBlockComplex), DeviceCreateType.RadioTwoBlockComplex)]
public sealed class OpsRadioTwoBlockComplex : AcadComplex, IOpsRadioTwoBlockComplex
{
    public const int Version = 3;

    /// <summary>
    /// The field initializer and the constructor set the same localized name. The constructor goes
    /// through Label, so TitleName is filled in as well.
    /// </summary>
    private string _label = LocalizationManagerExtension.GetLocalizedString(
        ObjectLibOpsLocalizationDictionary.OpsRadioTwoBlockComplexName);

    public OpsRadioTwoBlockComplex(IAcadNet net) : base(net)
    {
        Label = LocalizationManagerExtension.GetLocalizedString(
            ObjectLibOpsLocalizationDictionary.OpsRadioTwoBlockComplexName);
        IsSlave = true;
    }

    [Prisarix.Reflection.PropertyOrder(100)]
    [Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.Label,
        Category = PlatformLocalizationDictionary.Common)]
    [UgoProperty]
    public string Label
    {
        get => _label;
        set
        {
            // Both are written so that the displayed title and SlaveName stay in step with any
            // value set through Label.
            _label = value;
            TitleName = value;
        }
    }

    public override Enum Image => OpsGuardAnnunciatorEnum.RadioReceiverTwoBlock;

    protected override string GetTooltipString() =>
        LocalizationManagerExtension.GetLocalizedString(
            ObjectLibOpsLocalizationDictionary.OpsRadioTwoBlockComplexTooltip);

    #region IPortSlave

    string IPortSlave.SlaveName => TitleName;
    string IPortSlave.SlaveDbName => string.Empty;
    object IPortSlave.SlaveOwner => this;
    CwColor IPortSlave.TextColor => CwColors.Black;

    #endregion

    #region IRoomSlave

    string IRoomSlave.Category =>
        LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.OpsRadioTwoBlockDevice);

    /// <summary>
    /// RoomIndex is fixed at -1, and the setter discards whatever is assigned, so the complex never
    /// takes a room index.
    /// </summary>
    int IRoomSlave.RoomIndex
    {
        get => -1;
        set { }
    }

    #endregion

    public bool IsUseSubNodesInSpec => true;

    public override void RemoveObjectFromComplex(ObjectId objectId)
    {
        base.RemoveObjectFromComplex(objectId);

        // This check runs after the base removal. For example, removing one of two blocks leaves a
        // count of 1, and the complex is then exploded because a single object no longer forms a
        // group.
        if (GetComplexObjList().Count <= 1)
        {
            ExplodeComplex();
        }
    }
}
