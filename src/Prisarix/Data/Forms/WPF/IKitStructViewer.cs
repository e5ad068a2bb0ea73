/*
 * Extends the property custom-control contract with read-only access to a tree control.
 */
using Prisarix.Studio.Forms;

namespace Prisarix.Data.Forms.WPF;

public interface IKitStructViewer : IDbPropertyCustomControl
{
	ITreeControl TreeControl { get; }
}
