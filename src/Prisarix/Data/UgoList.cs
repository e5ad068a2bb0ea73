/*
 * Observable UgoItemData collection that the window refills on category selection.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;

namespace Prisarix.Data
{
	sealed class UgoList : ObservableCollection<UgoItemData>
	{
		public UgoList()
		{
		}
	}
}
