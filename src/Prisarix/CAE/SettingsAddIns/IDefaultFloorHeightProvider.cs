/*
 * Holds a DefaultFloorHeight double that callers can both read and write.
 */
namespace Prisarix.CAE.SettingsAddIns
{
	public interface IDefaultFloorHeightProvider
	{
		double DefaultFloorHeight { get; set; }
	}
}
