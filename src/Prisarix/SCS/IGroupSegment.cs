/*
 * Read-only group name and source name of a segment.
 */
namespace Prisarix.SCS
{
	public interface IGroupSegment
	{
		string GroupName
		{
			get;
		}
		string SrcName
		{
			get;
		}
	}
}
