using Prisarix.ASU.AddIn.Localization;

namespace Prisarix.ASU.AddIn.Cables;

/// <summary>
/// Wordings of floor levels.
/// </summary>
public static class SheetFloorExtensions
{
	/// <summary>
	/// Wording of a level in the list of spans not laid because of it,
	/// or none when the level lays cables.
	/// </summary>
	public static AsuAddinLocalizationDictionary? LeftOut(this SheetFloor floor) => floor switch
	{
		SheetFloor.NoLevel => AsuAddinLocalizationDictionary.Лист_0_НеПривязанКУровню_Трасс_1_,
		SheetFloor.NotFirstPlan => AsuAddinLocalizationDictionary.Лист_0_НеПервыйПланУровня_Трасс_1_,
		_ => null
	};
}
