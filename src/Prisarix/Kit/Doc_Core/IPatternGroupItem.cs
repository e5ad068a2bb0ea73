using System.ComponentModel;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;

namespace Prisarix.Kit.Doc_Core
{
	/// <summary>
	/// Группа структуры шаблонизируемого документа.
	/// </summary>
	public interface IPatternGroupItem : IItemComposite, IItem, ICategoryProvider, INotifyPropertyChanged
	{
		/// <summary>
		/// Маска сортировки элементов.
		/// </summary>
		string SortMask { get; set; }

		/// <summary>
		/// Группировка по категориям.
		/// </summary>
		bool DoCategoryGrouping { get; set; }

		/// <summary>
		/// Schema table this group is bound to.
		/// </summary>
		DocSchemaTable SchemaTable { get; }

		bool IsChapter { get; }

		/// <summary>
		/// Returns the table item that belongs to this group.
		/// </summary>
		IPatternTableItem GetTableItem();
	}
}
