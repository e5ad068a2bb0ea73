/*
 * Its children are the report's configurations. Current is the one in use, which ReportConfigForm
 * sets when its OK button is pressed.
 */
using Prisarix.Studio.Tree;

namespace Prisarix.Studio
{
	public class ReportConfigs : ItemComposite
	{
		public ReportConfig Current { get; set; }
	}
}
