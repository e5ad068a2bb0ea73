/*
 * Wraps an annunciator's database record, obtained by casting the inherited DbRef to
 * DbOpsAnnunciator, as a ceiling-mounted OPS device that cannot be dictated. It builds a
 * multi-line hover tooltip from that record and from inherited device state. It passes marking and
 * address strings through to base-class helpers and OpsDeviceMethods. It colours its port text by
 * the state of its child slot sockets. ProtectionObject is a plain auto-property shown in the
 * property grid at order 122.
 */
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using Prisarix.Data;
using System.Text;
using Prisarix.OPS.Localization;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Common.Guard;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.SCS;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.OPS.Db.Enums;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Impl.Devices;

/// <inheritdoc cref="IOpsAnnunciator"/>
public class OpsAnnunciator : OpsDevice, IOpsAnnunciator
{
    /// <summary>
    /// Версия объекта
    /// </summary>
    public const int Version = 20;

    /// <inheritdoc />
    public OpsAnnunciator([NotNull] IAcadNet net) : base(net)
    {
    }

    /// <inheritdoc />
    protected override OpsDeviceMountType MountType => OpsDeviceMountType.Ceiling;

    /// <inheritdoc cref="IOpsAnnunciator.Db"/>
    public DbOpsAnnunciator Db => DbRef as DbOpsAnnunciator;

    /// <inheritdoc />
    [UgoProperty, Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.ANNUNCIATOR_PROTECTION_OBJECT, Category = PlatformLocalizationDictionary.COMMON), Reflection.PropertyOrder(122)]
    public string ProtectionObject { get; set; }

    /// <inheritdoc />
    public override bool IsDictate => false;

    /// <inheritdoc />
    protected override string GetTooltipString()
    {
        // The tooltip lines run in this order: label, channel info, type name, controller, address
        // type, then mounting height.
        var sb = new StringBuilder();
        sb.Append(Label + "\n");
        AppendCanalTooltip(sb);
        // The localized TYPE_STR format fills its placeholder with the record's DbName, so Db must
        // resolve to a DbOpsAnnunciator here.
        sb.AppendFormat(WireCommonLocalizationDictionary.TYPE_STR.GetLocalizedString(), Db.DbName);
        sb.AppendLine();
        // The controller line is written only when GetMasterStr returns a non-empty string, so a
        // device with no controller gets no blank line.
        var masterStr = GetMasterStr();
        if (!string.IsNullOrEmpty(masterStr))
        {
            sb.AppendFormat(ObjectLibOpsLocalizationDictionary.CONTROLLER.GetLocalizedString() + "\n", masterStr);
        }
        // Converts the record's AddressType value to its display string through EnumManager. The
        // line is skipped when that string is null or empty.
        var typeStr = EnumManager.GetStringValue(typeof(OpsAddressAnnunciatorTypeEnum), Db.AddressType);
        if (!string.IsNullOrEmpty(typeStr))
        {
            sb.Append(typeStr + "\n");
        }
        // The mounting height is the last line and has no trailing newline.
        sb.AppendFormat(WireCommonLocalizationDictionary.MOUNTING_HEIGHT_MM.GetLocalizedString(), MountingHeightMm);
        return sb.ToString();
    }

    #region Multi letter code provider

    /// <inheritdoc />
    public string MarkControlDevice => Prisarix.OPS.Static.OpsDeviceMethods.MarkControlDevice(this).MarkDevice;

    /// <inheritdoc />
    public string MarkControllerDevice => GetMarkOfControlDevice();

    /// <inheritdoc />
    public string MarkControlDeviceMarkControllerDevice => Prisarix.OPS.Static.OpsDeviceMethods.MarkControlDeviceMarkControllerDevice(this);

    /// <inheritdoc />
    public string MarkSlaveTrainNumber => GetSlaveTrainNumber();

    /// <inheritdoc />
    public string MarkTrainNumber => TrainNumberForMarkingStr;

    /// <inheritdoc />
    public string AddressTrainNumber => DeviceAddressPrp;

    /// <inheritdoc />
    public string MarkSlaveTrainLabel => GetSlaveTrainLabel();

    /// <inheritdoc />
    CwColor IPortSlave.TextColor
    {
        get
        {
            // The colour depends only on direct child slot sockets.
            var childSocketList = GetChildren<IOpsSlotSocket>();
            // Black when the count is not exactly one, so both zero and two or more sockets give
            // black.
            if (childSocketList.Count != 1) return CwColors.Black;
            // A single socket with no Master gives magenta, and a connected one gives green.
            if (childSocketList[0].Master == null) return CwColors.Magenta;
            return CwColors.Green;
        }
    }
    #endregion

    /// <inheritdoc />
    public override bool IsCanAddToObj => false;

    /// <inheritdoc />
    public override bool IsCanReplaceObj => true;

    #region IOpsDevice Members

    /// <inheritdoc />
    string IOpsDevice.ObjectLabel
    {
        // The explicit interface member forwards to the inherited ObjectLabel, so IOpsDevice
        // callers read and write the same value.
        get { return ObjectLabel; }
        set { ObjectLabel = value; }
    }

    #endregion

    #region IBusDevice

    /// <inheritdoc />
    IDbObject IBusDevice.Db => base.Db;

    #endregion
}
