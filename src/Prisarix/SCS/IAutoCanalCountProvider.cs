/*
 * Exposes the read-write AutoCanalCount flag, which IScsCanal inherits.
 */
namespace Prisarix.SCS
{
	public interface IAutoCanalCountProvider
    {
		bool AutoCanalCount { get; set; }
	}

}
