/*
 * Abstract base for shell reports. It adds a SubDocs list that each instance creates empty, that
 * cannot be replaced, and that XmlIgnore excludes from XML serialization.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Solution;

namespace Prisarix.Electrica.Reports.ShellReport
{
	[NotForAutoTest]
	public abstract class ElShellReportBase : ReportDocument
	{
		[XmlIgnore]
		public List<IDocument> SubDocs { get; } = new List<IDocument>();
	}
}
