using System.Collections.Immutable;
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Cad.Objects;

namespace Prisarix.ASU.AddIn.Cables;

/// <summary>
/// Known plan signs of the project, keyed by spatial key and paper.
/// </summary>
internal sealed class PlanSigns
{
	private readonly CableSheets _sheets;
	/// <summary>
	/// Keyed by sign key and paper, so one key may appear once per paper.
	/// </summary>
	private readonly ConstantDictionary<(SpatialKey Key, int Paper), IPlanNode> _signs;

	public PlanSigns(IAcadNet net, CableSheets sheets)
	{
		Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		Guard.ThrowIf.Argument.IsNull(sheets, nameof(sheets));

		_sheets = sheets;

		var builder = ConstantDictionary.CreateBuilder<(SpatialKey Key, int Paper), IPlanNode>();
		foreach (var sign in net.GetNodes<IPlanNode>())
		{
			// TryAdd keeps the first sign met for a key and paper; later duplicates are dropped.
			builder.TryAdd((sign.Key, sign.AcId.paperId), sign);
		}

		_signs = builder.MoveToConstant();
	}

	/// <summary>
	/// The sign of the place <paramref name="place"/> on the sheet the cables are laid on, the first plan of its
	/// level; null when the place has no such sheet or no sign on it.
	/// </summary>
	public IPlanNode? Of(SpatialKey place)
	{
		return _sheets.PaperOf(place) is { } paper && _signs.TryGetValue((place, paper), out var sign)
			? sign
			: null;
	}
}
