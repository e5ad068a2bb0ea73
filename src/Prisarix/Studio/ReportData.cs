/*
 * Data-type registry. AddType wraps a .NET type in a ReportDataType, fills its fields, names it
 * and appends it. GetDataType returns the first entry for a type, or null.
 */
using System;
using System.Linq;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio
{
	public class ReportData : ItemComposite
	{
		#region Methods

		public void AddType(Type type, String name)
		{
			ReportDataType dataType = new ReportDataType();
			dataType.DataType = type;
			// Fields are filled from the type set on the line before, so DataType must be assigned
			// first.
			dataType.UpdateFields();
			dataType.Text = name;
			Children.Add(dataType);
		}

		public ReportDataType GetDataType(Type type)
		{
			return Children.OfType<ReportDataType>().FirstOrDefault(dataType => dataType.DataType == type);
		}

		#endregion
	}
}
