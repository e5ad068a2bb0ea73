/*
 * Declares the plan signs of actuator devices, one sealed DeviceSign subclass per kind, nested in
 * a static holder class. Each is registered through UgoType with its own id from 7140 to 7150,
 * version 15 and IsShowInPropPage set to false. Each takes its display text from a localization
 * key. Each constructor passes the net to DeviceSign and checks it for null.
 */
using Prisarix.Acad;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.Common.Guard;
using Prisarix.OPS.Localization;

namespace Prisarix.ASU.AddIn.Plans.Signs;

/// <summary>
/// Holds no members of its own; it only groups the sign classes.
/// </summary>
public static class ActuatorSigns
{
	/// <summary>
	/// Ids follow declaration order one apart, from 7140 here to 7150 for the door closer sign.
	/// </summary>
	[UgoType(7140, Version = 15, IsShowInPropPage = false,
		Text = ObjectLibOpsLocalizationDictionary.Турникет)]
	public sealed class AsuTurnstileSign : DeviceSign
	{
		public AsuTurnstileSign(IAcadNet net) : base(net)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		}
	}

	[UgoType(7141, Version = 15, IsShowInPropPage = false,
		Text = ObjectLibOpsLocalizationDictionary.Шлагбаум)]
	public sealed class AsuBarrierSign : DeviceSign
	{
		public AsuBarrierSign(IAcadNet net) : base(net)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		}
	}

	[UgoType(7142, Version = 15, IsShowInPropPage = false,
		Text = ObjectLibOpsLocalizationDictionary.УправлениеЗамком)]
	public sealed class AsuLockSign : DeviceSign
	{
		public AsuLockSign(IAcadNet net) : base(net)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		}
	}

	[UgoType(7143, Version = 15, IsShowInPropPage = false,
		Text = ObjectLibOpsLocalizationDictionary.ПодъемОпускание)]
	public sealed class AsuLiftSinkingSign : DeviceSign
	{
		public AsuLiftSinkingSign(IAcadNet net) : base(net)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		}
	}

	[UgoType(7144, Version = 15, IsShowInPropPage = false,
		Text = ObjectLibOpsLocalizationDictionary.ВодаГаз)]
	public sealed class AsuWaterOrGasSupplySign : DeviceSign
	{
		public AsuWaterOrGasSupplySign(IAcadNet net) : base(net)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		}
	}

	/// <summary>
	/// Unlike the other actuator signs, this one takes its text key from the add-in's own
	/// dictionary rather than the OPS one.
	/// </summary>
	[UgoType(7145, Version = 15, IsShowInPropPage = false,
		Text = AsuAddinLocalizationDictionary.ИсполнительноеУстройствоПрочее)]
	public sealed class AsuOtherActuatorSign : DeviceSign
	{
		public AsuOtherActuatorSign(IAcadNet net) : base(net)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		}
	}

	/// <summary>
	/// The three valve signs, smoke, fire and check, take ids 7146 to 7148.
	/// </summary>
	[UgoType(7146, Version = 15, IsShowInPropPage = false,
		Text = ObjectLibOpsLocalizationDictionary.КлапанВентиляции)]
	public sealed class AsuSmokeValveSign : DeviceSign
	{
		public AsuSmokeValveSign(IAcadNet net) : base(net)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		}
	}

	[UgoType(7147, Version = 15, IsShowInPropPage = false,
		Text = ObjectLibOpsLocalizationDictionary.КлапанПротивопожарный)]
	public sealed class AsuFireValveSign : DeviceSign
	{
		public AsuFireValveSign(IAcadNet net) : base(net)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		}
	}

	[UgoType(7148, Version = 15, IsShowInPropPage = false,
		Text = ObjectLibOpsLocalizationDictionary.КлапанОбратный)]
	public sealed class AsuCheckValveSign : DeviceSign
	{
		public AsuCheckValveSign(IAcadNet net) : base(net)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		}
	}

	/// <summary>
	/// AsuDriveSign and AsuDoorCloserSign close the range with ids 7149 and 7150.
	/// </summary>
	[UgoType(7149, Version = 15, IsShowInPropPage = false,
		Text = ObjectLibOpsLocalizationDictionary.Привод)]
	public sealed class AsuDriveSign : DeviceSign
	{
		public AsuDriveSign(IAcadNet net) : base(net)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		}
	}

	[UgoType(7150, Version = 15, IsShowInPropPage = false,
		Text = ObjectLibOpsLocalizationDictionary.ОтводчикДвери)]
	public sealed class AsuDoorCloserSign : DeviceSign
	{
		public AsuDoorCloserSign(IAcadNet net) : base(net)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		}
	}
}
