/*
 * Declares the plan signs of sensor devices in the same shape as the actuator signs: nine sealed
 * DeviceSign subclasses nested in a static holder. Each is registered through UgoType with an id
 * from 7100 to 7108, version 15 and IsShowInPropPage set to false. All nine take their display
 * text from the add-in's own localization dictionary. Each constructor passes the net to
 * DeviceSign and checks it for null.
 */
using Prisarix.Acad;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.Common.Guard;

namespace Prisarix.ASU.AddIn.Plans.Signs;

/// <summary>
/// Holds no members of its own; it only groups the sign classes.
/// </summary>
public static class SensorSigns
{
	/// <summary>
	/// Ids follow declaration order one apart, from 7100 here to 7108 for the last sign.
	/// </summary>
	[UgoType(7100, Version = 15, IsShowInPropPage = false,
		Text = AsuAddinLocalizationDictionary.ДатчикТемпературы)]
	public sealed class AsuTemperatureSensorSign : DeviceSign
	{
		public AsuTemperatureSensorSign(IAcadNet net) : base(net)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		}
	}

	[UgoType(7101, Version = 15, IsShowInPropPage = false,
		Text = AsuAddinLocalizationDictionary.ДатчикДавления)]
	public sealed class AsuPressureSensorSign : DeviceSign
	{
		public AsuPressureSensorSign(IAcadNet net) : base(net)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		}
	}

	[UgoType(7102, Version = 15, IsShowInPropPage = false,
		Text = AsuAddinLocalizationDictionary.ДатчикРасхода)]
	public sealed class AsuFlowSensorSign : DeviceSign
	{
		public AsuFlowSensorSign(IAcadNet net) : base(net)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		}
	}

	[UgoType(7103, Version = 15, IsShowInPropPage = false,
		Text = AsuAddinLocalizationDictionary.ДатчикУровня)]
	public sealed class AsuLevelSensorSign : DeviceSign
	{
		public AsuLevelSensorSign(IAcadNet net) : base(net)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		}
	}

	[UgoType(7104, Version = 15, IsShowInPropPage = false,
		Text = AsuAddinLocalizationDictionary.ДатчикПеремещения)]
	public sealed class AsuDisplacementSensorSign : DeviceSign
	{
		public AsuDisplacementSensorSign(IAcadNet net) : base(net)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		}
	}

	[UgoType(7105, Version = 15, IsShowInPropPage = false,
		Text = AsuAddinLocalizationDictionary.ДатчикПоложения)]
	public sealed class AsuPositionSensorSign : DeviceSign
	{
		public AsuPositionSensorSign(IAcadNet net) : base(net)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		}
	}

	[UgoType(7106, Version = 15, IsShowInPropPage = false,
		Text = AsuAddinLocalizationDictionary.ДатчикВеса)]
	public sealed class AsuWeightSensorSign : DeviceSign
	{
		public AsuWeightSensorSign(IAcadNet net) : base(net)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		}
	}

	/// <summary>
	/// AsuAnalyzerSign uses id 7107 in the same sensor range.
	/// </summary>
	[UgoType(7107, Version = 15, IsShowInPropPage = false,
		Text = AsuAddinLocalizationDictionary.Анализатор)]
	public sealed class AsuAnalyzerSign : DeviceSign
	{
		public AsuAnalyzerSign(IAcadNet net) : base(net)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		}
	}

	/// <summary>
	/// AsuOtherSensorSign takes the last id of the range, 7108.
	/// </summary>
	[UgoType(7108, Version = 15, IsShowInPropPage = false,
		Text = AsuAddinLocalizationDictionary.ДатчикПрочий)]
	public sealed class AsuOtherSensorSign : DeviceSign
	{
		public AsuOtherSensorSign(IAcadNet net) : base(net)
		{
			Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		}
	}
}
