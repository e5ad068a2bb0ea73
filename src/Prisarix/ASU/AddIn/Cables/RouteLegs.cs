using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using Prisarix.Acad;
using Prisarix.Acad.TraceBreaks;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.Common.Guard;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.AddIn.Cables;

/// <summary>
/// Legs of a span path. A leg belongs to one paper; adjacent segments
/// of the same paper and the same canal or break merge into one leg.
/// </summary>
public static class RouteLegs
{
	/// <summary>
	/// Gets the legs of the segments in walked order.
	/// </summary>
	public static ImmutableArray<RouteLeg> Of(IEnumerable<ITraceSegment> segments)
	{
		Guard.ThrowIf.Argument.IsNull(segments, nameof(segments));

		var legs = ImmutableArray.CreateBuilder<RouteLeg>();

		foreach (var segment in segments)
		{
			// Segments of no length make no leg.
			if (segment.Length <= 0)
			{
				continue;
			}

			if (segment.RealTrace is not IAcadObject owner)
			{
				continue;
			}

			// The paper comes from the trace object, so one path may give legs on several papers.
			var leg = new RouteLeg(owner.AcId.paperId, Through(segment, owner), segment.Length);

			if (legs.Count > 0)
			{
				var last = legs[^1];
				// Only adjacent legs merge; the same canal met again after another one starts a
				// new leg. For example, canal A for 2000 mm, then A for 500 mm, then B, then A
				// gives legs A 2500, B, A.
				if (last.Paper == leg.Paper && last.Through == leg.Through)
				{
					legs[^1] = last with { LengthMm = last.LengthMm + leg.LengthMm };
					continue;
				}
			}

			legs.Add(leg);
		}

		return legs.ToImmutable();
	}

	/// <summary>
	/// A break is worded with its name; a segment with no canal name gets the localized no-canal
	/// wording.
	/// </summary>
	private static string Through(ITraceSegment segment, IAcadObject owner)
	{
		if (owner is ITraceBreak barrier)
		{
			return string.Format(
				CultureInfo.CurrentCulture,
				LocalizationManagerExtension.GetLocalizedString(AsuAddinLocalizationDictionary.Разрыв_0_),
				barrier.Name);
		}

		return string.IsNullOrEmpty(segment.Canal?.DbCanalName)
			? LocalizationManagerExtension.GetLocalizedString(AsuAddinLocalizationDictionary.БезКнс)
			: segment.Canal!.DbCanalName;
	}
}
