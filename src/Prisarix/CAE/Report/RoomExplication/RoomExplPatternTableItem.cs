using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.CAE.Report.RoomExplication
{
	/// <summary>
	/// Элемент документа с данными для документовшаблонов(строки шаблона).
	/// </summary>	
	[ItemSerializable]
	public class RoomExplPatternTableItem : PatternTableItem
	{
		/// <summary>
		/// Создает новый экземпляр класса.
		/// </summary>
		public RoomExplPatternTableItem()
		{
		}
	}
}
