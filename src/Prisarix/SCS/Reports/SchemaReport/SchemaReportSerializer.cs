/*
 * Persistence hooks for ScsSchemaReport: saving calls Save on each child document that is
 * IPersistent, while loading and creating both return a new report without reading the file.
 */
using Prisarix.Studio;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;

namespace Prisarix.SCS.Reports.SchemaReport
{
	#region SchemaReportSerializer
	internal sealed class SchemaReportSerializer : IObjectSerializer
	{
		#region IObjectSerializer Members
		/// <summary>
		/// Objects other than ScsSchemaReport are ignored, and fileName is unused.
		/// </summary>
		public void Serialize(string fileName, object obj)
		{
			var scsSchemaReport = obj as ScsSchemaReport;
			if (scsSchemaReport == null)
				return;
			foreach (var item in scsSchemaReport.Document.Children)
				((item as IDocument) as IPersistent)?.Save();
		}

		public object Deserialize(string fileName)
		{
			return new ScsSchemaReport();
		}
		#endregion
	}
	#endregion

	#region SchemaReportCreator
	public sealed class SchemaReportCreator : IObjectCreator
	{
		#region IObjectCreator Members
		public object Create()
		{
			return new ScsSchemaReport();
		}
		#endregion
	}
	#endregion
}
