using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

using static Prisarix.Guard.ThrowIf.Argument;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
/// Состояние одного рисования пластины — всё, нужное художникам из <see cref="PartPainter"/>.
/// </summary>
internal sealed class PlatePaint
{
	private readonly Func<string, Brush> _brush;
	private readonly Typeface _typeface;
	private readonly Rect _view;
	private readonly double _pixelsPerDip;

	/// <summary>
	/// Рисование на <paramref name="context"/> в масштабе <paramref name="scale"/> с видимой
	/// частью <paramref name="view"/>; <paramref name="brush"/> — кисть по имени.
	/// </summary>
	/// <exception cref="ArgumentNullException"><paramref name="context"/>, <paramref name="brush"/> или <paramref name="typeface"/> — null</exception>
	public PlatePaint(DrawingContext context, double scale, Rect view, Func<string, Brush> brush,
		Typeface typeface,
		double pixelsPerDip)
	{
		IsNull(context, nameof(context));
		IsNull(brush, nameof(brush));
		IsNull(typeface, nameof(typeface));

		Context = context;
		Scale = scale;
		_view = view;
		_brush = brush;
		_typeface = typeface;
		_pixelsPerDip = pixelsPerDip;
	}

	/// <summary>
	/// Холст рисунка пластины.
	/// </summary>
	public DrawingContext Context { get; }

	/// <summary>
	/// Масштаб шкафа на схеме.
	/// </summary>
	public double Scale { get; }

	/// <summary>
	/// Кисть по имени.
	/// </summary>
	/// <exception cref="ArgumentNullException"><paramref name="key"/> — null</exception>
	public Brush Brush(string key)
	{
		IsNull(key, nameof(key));
		return _brush.Invoke(key);
	}

	/// <summary>
	/// Перо кистью <paramref name="key"/> толщиной <paramref name="thickness"/>.
	/// </summary>
	/// <exception cref="ArgumentNullException"><paramref name="key"/> — null</exception>
	public Pen Pen(string key, double thickness)
	{
		IsNull(key, nameof(key));
		return new(Brush(key), thickness);
	}

	/// <summary>
	/// Однострочный текст в пределах <paramref name="within"/>, обрезанных видимой частью
	/// пластины; не уместившееся заменяется многоточием.
	/// </summary>
	/// <exception cref="ArgumentNullException"><paramref name="text"/> или <paramref name="brush"/> — null</exception>
	public void Text(string text, Rect within, double size, string brush)
	{
		IsNull(text, nameof(text));
		IsNull(brush, nameof(brush));

		// Текст рисуют только в видимой части пластины.
		within = Rect.Intersect(within, _view);
		// Nothing is drawn when the area lies wholly outside the view, which also skips building
		// FormattedText.
		if (within.IsEmpty)
			return;

		var formatted = new FormattedText(text, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight,
			_typeface, size, Brush(brush), _pixelsPerDip)
		{
			MaxTextWidth = Math.Max(within.Width, 1),
			MaxLineCount = 1,
			Trimming = TextTrimming.CharacterEllipsis,
		};
		Context.DrawText(formatted, within.TopLeft);
	}

	/// <summary>
	/// Координата <paramref name="at"/>, сдвинутая в середину точки, чтобы тонкие линии
	/// рисовались чётко.
	/// </summary>
	public static double Crisp(double at) => Math.Floor(at) + 0.5;

	/// <summary>
	/// Текст бирки без ограничения по ширине.
	/// </summary>
	/// <exception cref="ArgumentNullException"><paramref name="text"/> или <paramref name="brush"/> — null</exception>
	public FormattedText Label(string text, double size, string brush)
	{
		IsNull(text, nameof(text));
		IsNull(brush, nameof(brush));

		// Unlike Text, this is neither clipped nor trimmed, and the caller measures and draws the
		// result.
		return new(text, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight,
			_typeface, size, Brush(brush), _pixelsPerDip);
	}
}
