using Prisarix.ASU.Bridge.Contract;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.AiBridge.Relay;

/// <summary>
/// The result of trying to bring the relay up.
/// </summary>
public abstract class HttpRelayStart
{
	/// <summary>
	/// Whether the relay is running, see <see cref="NewAddress"/> for whether
	/// its address changed.
	/// </summary>
	public abstract string Message { get; }

	/// <summary>
	/// The address of a relay that started just now, or <see langword="null"/>
	/// when the one that was already running stays as it is.
	/// </summary>
	public virtual HttpRelayState? NewAddress => null;
}
