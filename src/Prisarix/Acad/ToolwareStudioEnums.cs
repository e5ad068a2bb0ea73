using Prisarix.Acad.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;

namespace Prisarix.Acad {
    /// <summary>Тип представления объекта схемы</summary>
    [EnumAttribute(TbSchemaVisualization.OneTrace, CadToolwareLocalizationDictionary.ОднаЛиния, TbSchemaVisualization.TwoTraces, CadToolwareLocalizationDictionary.ДвеЛинии)]
    public enum TbSchemaVisualization {
        /// <summary>Одна линия</summary>
        OneTrace,

        /// <summary>Две линии</summary>
        TwoTraces,

        // Other names the piping callers give: the schema view (two lines) is on or off.
        None = OneTrace,
        OneWay = OneTrace,
        On = TwoTraces,
        Schema = TwoTraces,
        ForBothTubes = TwoTraces,
        Multiple = TwoTraces,
        TwoWay = TwoTraces
    }


	/// <summary>Тип линии вертикального объекта</summary>
	[EnumAttribute(UpDownModeType.UpMode, PlatformLocalizationDictionary.HeightType_UpMode, UpDownModeType.DownMode, PlatformLocalizationDictionary.HeightType_DownMode)]
	public enum UpDownModeType
	{
		/// <summary>Линия сверху объиекта</summary>
		UpMode,

		/// <summary>Линия снизу объиекта</summary>
		DownMode
	}

}
