using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// PANEL_IN is listed first here, although its number is higher.
    /// </summary>
    [EnumAttribute(new object[] { PanelTypeEnum.PANEL_IN, Localization.ElsLocalizationDictionary.ПанельВводаИСекционирования, PanelTypeEnum.PANEL_OUT, Localization.ElsLocalizationDictionary.ПанельОтходящихЛиний })]
	public enum PanelTypeEnum
	{
		// PANEL_IN becomes 2. No member is 0, so default(PanelTypeEnum) matches neither label.
		PANEL_OUT = 1,
		PANEL_IN,

		// Members the callers name beyond the ones above.
		One = 3,
		Series = 4,
		Two = 5
	}
}
