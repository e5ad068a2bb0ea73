using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
/// Шаг линий разбивки пластины и шаг надписей, оба в миллиметрах.
/// </summary>
public readonly record struct PlateGrid(double Step, double LabelStep)
{
	/// <summary>
	/// Шаги разбивки в миллиметрах по возрастанию — ряд 1–2–5.
	/// </summary>
	private static readonly ImmutableArray<double> Steps =
		ImmutableArray.Create<double>(0.1, 0.2, 0.5, 1, 2, 5, 10, 20, 50, 100, 200, 500, 1_000, 2_000, 5_000, 10_000);

	/// <summary>
	/// Сетка для масштаба <paramref name="scale"/> (точек на миллиметр): линии не чаще
	/// <paramref name="lineSpacing"/> точек, надписи не чаще <paramref name="labelSpacing"/> точек.
	/// </summary>
	public static PlateGrid For(double scale, double lineSpacing, double labelSpacing)
	{
		// The label step is the smallest step at least labelSpacing points apart, falling back to
		// the largest step, 10 000 mm, when none is wide enough.
		var label = Steps.FirstOrDefault(step => step * scale >= labelSpacing, Steps[^1]);
		// The line step must divide the label step so every label sits on a line; with scale 2,
		// lineSpacing 8 and labelSpacing 50, label is 50 and line is 5. Without a fitting step,
		// lines coincide with labels.
		return new(Steps.FirstOrDefault(step => step * scale >= lineSpacing && IsMultiple(label, step), label), label);
	}

	/// <summary>
	/// Сколькими линиями разбивки перемежается надпись.
	/// </summary>
	public int LinesPerLabel => (int)Math.Round(LabelStep / Step);

	/// <summary>
	/// Линии разбивки в пределах <paramref name="from"/>–<paramref name="to"/> в миллиметрах:
	/// номер кратного шагу и его отметка.
	/// </summary>
	public IEnumerable<(long Index, double At)> Lines(double from, double to)
	{
		var step = Step;
		// Ceiling and Floor keep only multiples inside the range; from 3 to 17 with step 5 gives
		// indices 1 to 3, marks 5, 10, 15. An empty range yields nothing.
		var first = (long)Math.Ceiling(from / step);
		var last = (long)Math.Floor(to / step);
		for (var index = first; index <= last; ++index)
			yield return (index, index * step);
	}

	/// <summary>
	/// Кратно ли <paramref name="value"/> <paramref name="step"/> с точностью до погрешности округления.
	/// </summary>
	private static bool IsMultiple(double value, double step)
	{
		var quotient = value / step;
		// The tolerance absorbs binary rounding, since 0.5 / 0.1 is not exactly 5 in double.
		return Math.Abs(quotient - Math.Round(quotient)) < 1e-6;
	}
}
