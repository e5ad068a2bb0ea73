using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.Utils.Point3d;
namespace Prisarix.ASU.AddIn.Reports.DivisionScheme;

/// <summary>Строит приборную схему ИИ-2: блоки подразделений соединены вниз, начиная с корневых выделенных</summary>
public static class DivisionSchemeLayout
{
	/// <summary>Высота строки текста относительно высоты текста</summary>
	private const double LinePitch = 1.8;
	/// <summary>Отступ тезиса от левой кромки узла</summary>
	private const double PaddingX = 0.8;
	/// <summary>Отступ текста от кромок тезиса и узла</summary>
	private const double PaddingY = 0.4;
	/// <summary>Наименьшая ширина тезиса относительно высоты текста</summary>
	private const double MinWidth = 12;
	/// <summary>Просвет между подчинёнными одному подразделению относительно высоты текста</summary>
	private const double SiblingGap = 2;
	/// <summary>Вертикальный зазор между тезисом и подчинёнными ему</summary>
	private const double LevelGap = 3;
	/// <summary>Просвет между синфазными подразделениями относительно высоты текста</summary>
	private const double SystemGap = 4;

	/// <summary>Размещает корневые блоки рядом и соединяет их внутренние узлы сигнальными жгутами</summary>
	/// <param name="roots">Блоки подразделений, выделенные помеченными объектами</param>
	/// <param name="textHeight">Высота текста</param>
	/// <param name="textWidth">Возвращает ширину текста одной строки в тех же единицах, что и высота</param>
	public static DivisionSchemeSheet Arrange(ImmutableArray<DivisionSchemeBlock> roots, double textHeight, Func<string, double> textWidth)
	{
		// Проверяет правило измерения строки
		textWidth.ThrowIf().IsNull();

		// Frames and links are shared by every root so the sheet holds one flat list of both, in
		// placement order.
		ImmutableArray<SchemeFrame>.Builder frames = ImmutableArray.CreateBuilder<SchemeFrame>();
		ImmutableArray<SchemeSegment>.Builder links = ImmutableArray.CreateBuilder<SchemeSegment>();
		// Running left edge of the next root subtree; each root's leftmost extent lands here, so
		// subtrees never overlap horizontally.
		double left = 0;
		foreach (DivisionSchemeBlock root in roots)
		{
			// Размещаются левыми кромками, чтобы рамки отдельных блоков не перекрывались
			MeasuredBlock measured = Measure(root, textHeight, textWidth);
			double centerX = left + measured.LeftExtent;
			Place(measured, centerX, 0, textHeight, frames, links);
			// The next root starts SystemGap text heights past this subtree's right extent, e.g. 4
			// × 2.5 = 10 units when the text height is 2.5.
			left = centerX + measured.RightExtent + SystemGap * textHeight;
		}

		return new DivisionSchemeSheet(frames.ToImmutable(), links.ToImmutable());
	}

	/// <summary>Рассчитывает размеры поддерева подразделения, не размещая его</summary>
	private static MeasuredBlock Measure(DivisionSchemeBlock block, double textHeight, Func<string, double> textWidth)
	{
		// The header always holds the designation, so the Max below never runs over an empty
		// sequence; a blank title adds no second line.
		ImmutableArray<string> head = string.IsNullOrWhiteSpace(block.Title)
			? [block.Designation]
			: [block.Designation, block.Title];
		double longestLine = Enumerable.Max(head.AddRange(block.Nodes), textWidth);
		// Width is the longest line plus PaddingX on each side, but never under MinWidth text
		// heights; e.g. h = 2.5 and a 20-unit line give 20 + 4 = 24, raised to 30.
		double width = Math.Max(MinWidth * textHeight, longestLine + 2 * PaddingX * textHeight);
		double headHeight = SectionHeight(head.Length, textHeight);
		// With no nodes there is no node section, so the block is only as tall as its header.
		double height = headHeight + (block.Nodes.IsEmpty ? 0 : SectionHeight(block.Nodes.Length, textHeight));

		// Children are measured first, because a block's extents depend on its whole subtree.
		ImmutableArray<MeasuredBlock> children = [.. block.Children.Select(child => Measure(child, textHeight, textWidth))];
		return new MeasuredBlock(head, block.Nodes, width, height, headHeight, children, SiblingGap * textHeight);
	}

	/// <summary>Высота отсека с заданным числом строк текста</summary>
	private static double SectionHeight(int lines, double textHeight) => (lines * LinePitch + 2 * PaddingY) * textHeight;

	/// <summary>Помещает блок и выводы его подчинённых подразделений</summary>
	private static void Place(
		MeasuredBlock block,
		double centerX,
		double top,
		double textHeight,
		ImmutableArray<SchemeFrame>.Builder frames,
		ImmutableArray<SchemeSegment>.Builder links)
	{
		double left = centerX - block.Width / 2;
		// The separator sits at the bottom of the header section and exists only when a node
		// section is drawn below it.
		double? separatorY = block.Nodes.IsEmpty ? null : top - block.HeaderHeight;

		ImmutableArray<SchemeText>.Builder texts = ImmutableArray.CreateBuilder<SchemeText>(block.Header.Length + block.Nodes.Length);
		for (int index = 0; index < block.Header.Length; index++)
		{
			// Header lines are centred on the block axis, while node lines below are left-aligned
			// at PaddingX from the left edge.
			texts.Add(new SchemeText(new Point3d(centerX, LineCenter(top, index, textHeight), 0), block.Header[index], Prisarix.Acad.RpAlign.MiddleCenter));
		}
		for (int index = 0; index < block.Nodes.Length; index++)
		{
			texts.Add(new SchemeText(new Point3d(left + PaddingX * textHeight, LineCenter(top - block.HeaderHeight, index, textHeight), 0), block.Nodes[index], Prisarix.Acad.RpAlign.MiddleLeft));
		}
		frames.Add(new SchemeFrame(left, top, block.Width, block.Height, separatorY, texts.MoveToImmutable()));

		// Условие выхода
		if (block.Children.IsEmpty) return;
		double bottom = top - block.Height;
		// Children hang three text heights below this block; the connector bend lies halfway
		// between.
		double childrenTop = bottom - 3 * textHeight;
		Link(block, centerX, bottom, childrenTop, links);
		for (int index = 0; index < block.Children.Length; index++)
		{
			// Child offsets are relative to this block's centre, so each child subtree is centred
			// under its slot.
			Place(block.Children[index], centerX + block.ChildOffsets[index], childrenTop, textHeight, frames, links);
		}
	}

	/// <summary>Координата по вертикали центра строки в отсеке с заданной верхней кромкой</summary>
	private static double LineCenter(double sectionTop, int line, double textHeight) => sectionTop - (PaddingY + (line + 0.5) * LinePitch) * textHeight;

	/// <summary>Выводит от выводов блока сигнальные жгуты к подчинённым подразделениям</summary>
	private static void Link(MeasuredBlock block, double centerX, double bottom, double childrenTop, ImmutableArray<SchemeSegment>.Builder links)
	{
		// A single child sits directly below the centre (its offset is 0), so one straight
		// vertical line is enough.
		if (block.Children.Length == 1)
		{
			links.Add(new SchemeSegment(new Point3d(centerX, bottom, 0), new Point3d(centerX, childrenTop, 0)));
			return;
		}

		double trunkY = (bottom + childrenTop) / 2;
		links.Add(new SchemeSegment(new Point3d(centerX, bottom, 0), new Point3d(centerX, trunkY, 0)));
		// The horizontal trunk spans only from the first to the last child centre; because offsets
		// are centred, it passes under the parent's centre.
		links.Add(new SchemeSegment(new Point3d(centerX + block.ChildOffsets[0], trunkY, 0), new Point3d(centerX + block.ChildOffsets[^1], trunkY, 0)));
		foreach (double offset in block.ChildOffsets)
		{
			links.Add(new SchemeSegment(new Point3d(centerX + offset, trunkY, 0), new Point3d(centerX + offset, childrenTop, 0)));
		}
	}

	/// <summary>Размеры блока с подчинёнными, рассчитанные до размещения</summary>
	private sealed class MeasuredBlock
	{
		public MeasuredBlock(
			ImmutableArray<string> header,
			ImmutableArray<string> nodes,
			double width,
			double height,
			double headerHeight,
			ImmutableArray<MeasuredBlock> children,
			double gap)
		{
			Header = header;
			Nodes = nodes;
			Width = width;
			Height = height;
			HeaderHeight = headerHeight;
			Children = children;
			ChildOffsets = OffsetsOf(children, gap);

			// Блок шириной W по сигналу входит на W/2 от центра, а первый вывод подчинённого по своему LeftExtent от своего центра
			LeftExtent = children.IsEmpty ? width / 2 : Math.Max(width / 2, children[0].LeftExtent - ChildOffsets[0]);
			RightExtent = children.IsEmpty ? width / 2 : Math.Max(width / 2, ChildOffsets[^1] + children[^1].RightExtent);
		}

		/// <summary>Позиционные обозначения отсека наименования</summary>
		public ImmutableArray<string> Header { get; }

		/// <summary>Позиционные обозначения отсека выводов</summary>
		public ImmutableArray<string> Nodes { get; }

		/// <summary>Ширина корпуса</summary>
		public double Width { get; }

		/// <summary>Высота корпуса</summary>
		public double Height { get; }

		/// <summary>Высота отсека наименования</summary>
		public double HeaderHeight { get; }

		/// <summary>Подчинённые подразделения</summary>
		public ImmutableArray<MeasuredBlock> Children { get; }

		/// <summary>Смещения центров подчинённых подразделений относительно центра поддерева</summary>
		public ImmutableArray<double> ChildOffsets { get; }

		/// <summary>Расстояние от ординаты блока до его левого края, включая подчинённые</summary>
		public double LeftExtent { get; }

		/// <summary>Расстояние от ординаты блока до его правого края, включая подчинённые</summary>
		public double RightExtent { get; }

		/// <summary>Смещает центры подчинённых подразделений от центра поддерева так, чтобы их просветы были равны просвету между корнями</summary>
		private static ImmutableArray<double> OffsetsOf(ImmutableArray<MeasuredBlock> children, double gap)
		{
			// A leaf has no offsets; the constructor checks Children.IsEmpty before indexing
			// these.
			if (children.IsEmpty) return [];

			double[] offsets = new double[children.Length];
			for (int index = 1; index < children.Length; index++)
			{
				// Adjacent centres are spaced by the right extent of one, the gap and the left
				// extent of the next, so subtrees keep exactly the gap between them.
				offsets[index] = offsets[index - 1] + children[index - 1].RightExtent + gap + children[index].LeftExtent;
			}
			// Shifting by half the last offset centres the row of child centres, not their outer
			// extents; e.g. offsets 0 and 30 become −15 and 15.
			double middle = offsets[^1] / 2;
			return [.. offsets.Select(position => position - middle)];
		}
	}
}
