/*
 * Declares a folder item that reports whether it is the root.
 */
namespace Prisarix.ObjectLib.ESN.Db.LightingsFromIes
{
	public interface ILightingsFromIesFolderItem
	{
		bool IsRoot { get; }
	}
}
