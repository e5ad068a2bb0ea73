using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.Utils.Point3d;
namespace Prisarix.ASU.AddIn.Reports.DivisionScheme;

/// <summary>Тезис выведен прямоугольником, выводы — отдельными строками</summary>
public sealed class SchemeFrame
{
	/// <summary>Инициализирует экземпляр класса</summary>
	/// <param name="left">Левая кромка</param>
	/// <param name="top">Верхняя кромка</param>
	/// <param name="width">Ширина</param>
	/// <param name="height">Высота</param>
	/// <param name="separator">Ордината разделения наименования и выводов; <see langword="null"/>, когда выводов нет</param>
	/// <param name="texts">Строки текста блока</param>
	public SchemeFrame(double left, double top, double width, double height, double? separator, ImmutableArray<SchemeText> texts)
	{
		Left = left;
		Top = top;
		Width = width;
		Height = height;
		Separator = separator;
		Texts = texts;
	}

	/// <summary>Левая кромка</summary>
	public double Left { get; }

	/// <summary>Верхняя кромка</summary>
	public double Top { get; }

	/// <summary>Ширина</summary>
	public double Width { get; }

	/// <summary>Высота</summary>
	public double Height { get; }

	/// <summary>Правая кромка</summary>
	public double Right => Left + Width;

	/// <summary>Нижняя кромка</summary>
	public double Bottom => Top - Height;

	/// <summary>Ордината середины тезиса</summary>
	public double CenterX => Left + Width / 2;

	/// <summary>Ордината разделения наименования и выводов; <see langword="null"/>, когда выводов нет</summary>
	public double? Separator { get; }

	/// <summary>Строки текста блока</summary>
	public ImmutableArray<SchemeText> Texts { get; }
}

/// <summary>Строка текста на схеме</summary>
/// <param name="Position">Точка привязки текста</param>
/// <param name="Text">Текст</param>
/// <param name="Align">Размещение относительно точки привязки</param>
public readonly record struct SchemeText(Point3d Position, string Text, Prisarix.Acad.RpAlign Align);

/// <summary>Приборная схема ИИ-2: корпуса тезисов и сигнальные жгуты</summary>
public sealed class DivisionSchemeSheet
{
	/// <summary>Инициализирует экземпляр класса</summary>
	/// <param name="frames">Тезисы подразделений</param>
	/// <param name="links">Сигнальные жгуты между подразделениями</param>
	public DivisionSchemeSheet(ImmutableArray<SchemeFrame> frames, ImmutableArray<SchemeSegment> links)
	{
		Frames = frames;
		Links = links;
	}

	/// <summary>Тезисы подразделений</summary>
	public ImmutableArray<SchemeFrame> Frames { get; }

	/// <summary>Сигнальные жгуты между подразделениями</summary>
	public ImmutableArray<SchemeSegment> Links { get; }

	/// <summary>Переводит схему в чертёж листовой выдачи</summary>
	/// <param name="textHeight">Высота текста, равная шагу строки на схеме</param>
	public SheetDrawing ToDrawing(double textHeight)
	{
		ImmutableArray<SchemeSegment>.Builder segments = ImmutableArray.CreateBuilder<SchemeSegment>();
		ImmutableArray<SchemeLabel>.Builder labels = ImmutableArray.CreateBuilder<SchemeLabel>();
		foreach (SchemeFrame frame in Frames)
		{
			// Y grows upward here: Bottom is Top − Height.
			Point3d topLeft = new(frame.Left, frame.Top, 0), topRight = new(frame.Right, frame.Top, 0);
			Point3d bottomRight = new(frame.Right, frame.Bottom, 0), bottomLeft = new(frame.Left, frame.Bottom, 0);
			segments.Add(new SchemeSegment(topLeft, topRight));
			segments.Add(new SchemeSegment(topRight, bottomRight));
			segments.Add(new SchemeSegment(bottomRight, bottomLeft));
			segments.Add(new SchemeSegment(bottomLeft, topLeft));
			// The divider is drawn only for frames that have a node section.
			if (frame.Separator is {} separator)
			{
				segments.Add(new SchemeSegment(new Point3d(frame.Left, separator, 0), new Point3d(frame.Right, separator, 0)));
			}
			// Every label uses the single textHeight passed in, whatever height the layout was
			// computed with.
			labels.AddRange(frame.Texts.Select(text => new SchemeLabel(text.Position, text.Text, textHeight, text.Align, false)));
		}
		// Connector lines are appended after all frame edges, so frame segments come first in the
		// picture.
		segments.AddRange(Links);

		SheetPicture picture = new(segments.ToImmutable(), [], labels.ToImmutable());
		return new SheetDrawing(1, 0, picture);
	}
}
