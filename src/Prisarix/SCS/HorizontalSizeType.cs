using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS
{
	/// <summary>
	/// Тип трассируемой горизонтали
	/// исходя из этого определяется
	/// норматив для расчета габаритов лотка
	/// </summary>
	public enum HorizontalSizeType
	{
		/// <summary>
		/// простая расширенная горизонталь
		/// без учета одординатных трасс
		/// которые не помещаются на щите
		/// на планах и планах с щитом
		/// но используются для расчетов габаритов лотков 
		/// под дверьми, в потолке коротких коридоров
		/// и т.п.
		/// </summary>
		[EnumValue(WireCommonLocalizationDictionary.PLAINS)]
		PLAINS,

		/// <summary>
		/// только одноординатные трассы
		/// обычно на чертеже соединенных кабельным лоткам
		/// при необходимости заведениия кабеля под дверями, в потолке
		/// и т.п.
		/// У ОДНОТИПНЫХ ГОРИЗОНТАЛЕЙ ДОЛЖЕН БЫТЬ ОБЯЗАТЕЛЬНО ОДНОТИПНЫЙ
		/// НОРМАТИВ!!!
		/// </summary>
		[EnumValue(WireCommonLocalizationDictionary.CLEARANCE)]
		CLEARANCE,

		/// <summary>
		/// только одноординатные трассы,
		/// размещенные на чертеже неэлектроконсультанта,
		/// на плане со щитом и на плане
		/// в одном лотке
		/// У ОДНОТИПНЫХ ГОРИЗОНТАЛЕЙ ДОЛЖЕН БЫТЬ ОБЯЗАТЕЛЬНО ОДНОТИПНЫЙ
		/// НОРМАТИВ!!!
		/// </summary>
		[EnumValue(WireCommonLocalizationDictionary.PLAINS_CLEARANCE)]
		PLAINS_CLEARANCE,
  }
}
