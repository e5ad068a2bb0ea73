using Prisarix.Guard;
using static Prisarix.Guard.ThrowIf;
using Prisarix.Utils;

namespace Prisarix.CAE.AiBridge.Channel;

/// <summary>
/// Answers the calls of a product: its identity, access, main window state and logs, bound into a
/// <see cref="BridgeRequestHandler"/>.
/// </summary>
[Component]
public sealed class ProductBridgeHandler : BridgeRequestHandler
{
	/// <summary>
	/// The base receives the arguments before these checks run, so the checks only confirm what the
	/// base was given.
	/// </summary>
	public ProductBridgeHandler(
		IBridgeProduct product,
		IAiAccessStore access,
		IMainWindowState mainWindow,
		IBridgeLogs logs)
		: base(product, access, mainWindow, logs)
	{
		Argument.IsNull(product);
		Argument.IsNull(access);
		Argument.IsNull(mainWindow);
		Argument.IsNull(logs);
	}
}
