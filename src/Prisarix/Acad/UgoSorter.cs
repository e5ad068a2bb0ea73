/*
 * Sorter whose new sort tables are filled from the UGO base component before they are returned.
 */
using Prisarix.Utils;

namespace Prisarix.Acad
{
	public class UgoSorter : Studio.Forms.Sorter<UgoSortTable>
	{
		private readonly IUgoBaseComponent _ugoBaseComponent;

		public UgoSorter()
		{
			_ugoBaseComponent = CwPlatform.ResolveNotNull<IUgoBaseComponent>();
		}

		protected override UgoSortTable CreateNewSortTable()
		{
			UgoSortTable sortTable = new UgoSortTable();
			_ugoBaseComponent.BuildSortTable(sortTable);
			return sortTable;
		}
	}
}
