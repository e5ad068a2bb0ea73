/*
 * Groups the two blocks of an active optoelectronic detector into one complex that is shown as a
 * single labelled item. Its Label setter keeps TitleName in step, and that title is what the port
 * and room interfaces report. The complex exists only while it holds more than one object. Once
 * removals leave one or none, it dissolves itself.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Data;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm;
using Prisarix.OPS.Localization;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;


#nullable disable

namespace Prisarix.OPS.Impl.Devices.GuardAlarm
{
    [MainImplementedInterface(typeof (IOpsOptoelectronicActiveTwoBlockComplex), DeviceCreateType.Initiator)]
    [UgoType((short) OpsGuardAnnunciatorEnum.OptoelectronicActiveTwoBlockComplex, Text = ObjectLibOpsLocalizationDictionary.OptoelectronicActiveTwoBlockComplex, Version = 3, IsVisibleInUgoEditor = false)]
    public sealed class OpsOptoelectronicActiveTwoBlockComplex : AcadComplex, IOpsOptoelectronicActiveTwoBlockComplex, IRoomSlave, IPortSlave
    {
        public new const int Version = 3;
        /// <summary>
        /// The field starts with the localized name, but only the property setter also updates
        /// TitleName, so the constructor assigns Label again.
        /// </summary>
        private string _label = LocalizationManagerExtension.GetLocalizedString<ObjectLibOpsLocalizationDictionary>(ObjectLibOpsLocalizationDictionary.OptoElectronicActiveTwoBlockComplex);

        public OpsOptoelectronicActiveTwoBlockComplex(IAcadNet net)
          : base(net)
        {
            this.Label = LocalizationManagerExtension.GetLocalizedString<ObjectLibOpsLocalizationDictionary>(ObjectLibOpsLocalizationDictionary.OptoElectronicActiveTwoBlockComplex);
            // Marks the complex as a slave object, which it can be through the IPortSlave members
            // below.
            this.IsSlave = true;
        }

        [PropertyOrder(100)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.Name, Category = PlatformLocalizationDictionary.cCommon)]
        public string Label
        {
            get => this._label;
            set
            {
                this._label = value;
                // Both must change together because SlaveName and the displayed title read
                // TitleName, not _label.
                this.TitleName = value;
            }
        }

        public override Enum Image => (Enum) OpsGuardAnnunciatorEnum.OptoelectronicActiveTwoBlockComplex;

        protected override string GetTooltipString() => LocalizationManagerExtension.GetLocalizedString<ObjectLibOpsLocalizationDictionary>(ObjectLibOpsLocalizationDictionary.OptoElectronicActiveTwoBlockComplex);

        string IPortSlave.SlaveName => this.TitleName;

        /// <summary>
        /// An empty string, as the complex has no database record name of its own.
        /// </summary>
        string IPortSlave.SlaveDbName => string.Empty;

        object IPortSlave.SlaveOwner => this;

        CwColor IPortSlave.TextColor => CwColors.Black;

        string IRoomSlave.Category => LocalizationManagerExtension.GetLocalizedString<ObjectLibOpsLocalizationDictionary>(ObjectLibOpsLocalizationDictionary.cCategoryAnnunciators);

        /// <summary>
        /// Always reports -1, and assignments are discarded, so no room index is ever stored for
        /// the complex.
        /// </summary>
        int IRoomSlave.RoomIndex
        {
            get => -1;
            set
            {
            }
        }

        /// <summary>
        /// Tells the specification to use the member objects rather than the complex as a whole.
        /// </summary>
        public bool IsUseSubNodesInSpec => true;

        public override void RemoveObjectFromComplex(ObjectId objectId)
        {
            base.RemoveObjectFromComplex(objectId);
            // A complex needs at least two members. If two blocks were present and one is removed,
            // the count becomes 1 and the complex is exploded.
            if (this.GetComplexObjList().Count > 1)
                return;
            this.ExplodeComplex();
        }
    }
}
