/*
 * Implements the receiving half of a linear fire sensor pair, whose opposite is
 * OpsLinearSensorSender. While its parent is an OpsLinearFpsComplex, it reads its TitleName and
 * Label from that complex and counts as 0 in the specification. On its own it uses its own values
 * and counts as 1.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
using System;

namespace Prisarix.OPS.Impl.Devices.FireAlarm
{
    [UgoType(5009, Version = Version, Text = ObjectLibOpsLocalizationDictionary.Device5009_Name)]
    [MainImplementedInterface(typeof(IOpsLinearSensorReceiver), DeviceCreateType.Schema)]
    public sealed class OpsLinearSensorReceiver : OpsLinearSensor, IOpsLinearSensorReceiver
    {
        public new const int Version = 22;

        public OpsLinearSensorReceiver(IAcadNet net)
            : base(net)
        {

        }

        public override Enum Image => OpsImages.OpsImages.AlarmLinearSensorReceiver;

        public override string TitleName
        {
            // The setters always write the receiver's own value, so a name set while the receiver
            // is inside a complex is seen only after it leaves the complex.
            get { return ParentObject is OpsLinearFpsComplex ? ((OpsLinearFpsComplex)ParentObject).TitleName : base.TitleName; }
            set { base.TitleName = value; }
        }

        [PropertyOrder(99)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.AcadObject_Label, Category = PlatformLocalizationDictionary.UgoObject_Category_PacketInfo)]
        public override string Label
        {
            get { return ParentObject is OpsLinearFpsComplex ? ((OpsLinearFpsComplex)ParentObject).Label : base.Label; }
            set { base.Label = value; }
        }

        [SpecField(Text = PlatformLocalizationDictionary.AcadStoredObject_Count)]
        public override double SpecCount
        {
            // Any assigned count is ignored; the value depends only on whether the parent is the
            // complex.
            get { return ParentObject is OpsLinearFpsComplex ? 0 : 1; }
            set { }
        }

        public ComplexSensorType SensorType => ComplexSensorType.Receiver;

        public bool IsOppositeSensor(IAcadObject acadObject) => acadObject is OpsLinearSensorSender;
    }
}
