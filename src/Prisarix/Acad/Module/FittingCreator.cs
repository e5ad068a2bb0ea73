/*
 * Binds one fitting description to the native fitting creator, so callers can place fittings in a
 * net without passing that description. Both overloads forward the net, and optionally a point,
 * together with the stored description.
 */
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;
using Point3d = Prisarix.Utils.Point3d.Point3d;

namespace Prisarix.Acad.Module;

internal sealed class FittingCreator :
	IFittingCreator
{
	private readonly IWoFittingCreator _woFittingCreator;
	private readonly WoUgoData _ugoData;

	public FittingCreator(IWoFittingCreator woFittingCreator, WoUgoData ugoData)
	{
		Guard.ThrowIf.Argument.IsNull(woFittingCreator, nameof(woFittingCreator));
		_ugoData = ugoData;
		_woFittingCreator = woFittingCreator;
	}

	#region CreateFitting(Members)

	public IAcadNode CreateFitting(IAcadNet net)
	{
		Guard.ThrowIf.Argument.IsNull(net, nameof(net));

		return _woFittingCreator.CreateFitting(net, _ugoData);
	}

	#endregion

	#region CreateFitting(Point3d)

	/// <summary>
	/// Same as the other overload, except that the fitting is placed at the given point.
	/// </summary>
	public IAcadNode CreateFitting(IAcadNet net, Point3d point)
	{
		Guard.ThrowIf.Argument.IsNull(net, nameof(net));

		return _woFittingCreator.CreateFitting(net, point, _ugoData);
	}

	#endregion
}
