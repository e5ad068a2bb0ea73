/*
 * Pairs a spreadsheet row with its item; the derived class reads that item as IDataObject, or
 * null.
 */
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Data
{
	public class ExcelRowObjectPair
	{
		public IRow Row { get; set; }

		public IItem Object { get; set; }
	}

	public class ExcelRowDataObjectPair : ExcelRowObjectPair
	{
		public IDataObject DataObject
		{
			get => Object as IDataObject;
			set => Object = value;
		}
	}
}
