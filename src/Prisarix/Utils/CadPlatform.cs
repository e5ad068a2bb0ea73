using System;
using Prisarix.Platform.Platform.ProductNameGetters;


namespace Prisarix.Utils;

[Flags]
public enum CadPlatform
{
	/// <summary>
	/// Unknown is 0, so HasFlag(CadPlatform.Unknown) is always true.
	/// </summary>
	Unknown = 0,

	[CadPlatformProcessName("acad", typeof(AutoCadProductPrefixGetter), "CwAcadGate.arx")]
	AutoCad = 1,

	[CadPlatformProcessName("ncad", typeof(EvviVelProductPrefixGetter), "CwWelterenGate_csd.tx")]
	EvviVel = 1 << 1,

	[CadPlatformProcessName("bricscad", typeof(BricsCadProductPrefixGetter), "CwBricsGate.brx")]
	BricsCad = 1 << 2,

	/// <summary>
	/// 1 + 2 + 4 = 7. Addition equals bitwise OR here only because no two members share a bit.
	/// </summary>
	All = AutoCad + EvviVel + BricsCad,

	/// <summary>
	/// A platform version of its own; no process name selects it, so components bound only to it
	/// are not loaded on the platforms above.
	/// </summary>
	Cad2024 = 1 << 3,

	/// <summary>
	/// A platform version of its own, as <see cref="Cad2024"/>.
	/// </summary>
	Cad2025II = 1 << 4,

	/// <summary>
	/// Platforms the commands name that no process name selects here: a check against one of them
	/// is false wherever the library runs on the platforms above.
	/// </summary>
	ZwCad = 1 << 5,

	/// <summary>
	/// The same platform as <see cref="ZwCad"/>.
	/// </summary>
	Zw = ZwCad,

	/// <summary>
	/// A platform of its own, as <see cref="ZwCad"/>.
	/// </summary>
	Progeny = 1 << 6,

	/// <summary>
	/// A platform of its own, as <see cref="ZwCad"/>.
	/// </summary>
	Gem = 1 << 7,

	/// <summary>
	/// The company's own CAD platform, as <see cref="ZwCad"/>.
	/// </summary>
	CwCadPlatform = 1 << 8
}
