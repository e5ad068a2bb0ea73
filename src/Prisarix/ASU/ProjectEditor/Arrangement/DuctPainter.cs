using System.Windows;
using Prisarix.Common.Guard;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>Рисует кабель-канал: короб, крышку посередине и прорези с шагом.</summary>
internal sealed class DuctPainter:PartPainter
{
	/// <summary>Шаг прорезей, мм.</summary>
	private const double SlotPitch=10;

	/// <summary>Доля толщины короба под крышкой.</summary>
	private const double CoverShare=0.5;

	/// <summary>Наименьший шаг прорезей на экране: при меньшем прорези не рисуются.</summary>
	private const double SmallestPitch=4;

	/// <see cref="PartPainter.Paint"/>
	public override void Paint(PlatePaint paint,Rect bounds,ArrangedPartView e)
	{
		ThrowIf.Argument.IsNull(paint,nameof(paint));

		paint.Context.DrawRectangle(paint.Brush("DuctBrush"),paint.Pen("DuctEdgeBrush",1),bounds);

		// Крышка идёт посередине короба вдоль его длинной стороны.
		var vertical=IsVertical(bounds);
		// Thickness is the short side; for example a 40 px high horizontal duct keeps 40*0.5/2 =
		// 10 px each side, giving a 20 px cover.
		var thickness=vertical?bounds.Width:bounds.Height;
		var kept=thickness*CoverShare/2;
		var inner=vertical
			?new Rect(bounds.Left+kept,bounds.Top,thickness-kept*2,bounds.Height)
			:new Rect(bounds.Left,bounds.Top+kept,bounds.Width,thickness-kept*2);
		paint.Context.DrawRectangle(paint.Brush("DuctCoverBrush"),paint.Pen("DuctEdgeBrush",1),inner);

		// Слишком частые прорези не рисуются.
		var pitch=SlotPitch*paint.Scale;
		if(pitch<SmallestPitch)
			return;

		// Прорези — по обе стороны крышки.
		var edge=paint.Pen("DuctEdgeBrush",1);
		var length=vertical ?bounds.Height :bounds.Width;
		// Slots start one pitch from the edge and stop before the far end, so none lie on the
		// edges.
		for(var gap=pitch;gap<length;gap+=pitch)
			if(vertical)
			{
				// Vertical slots are counted up from the bottom edge.
				var y=bounds.Bottom-gap;
				paint.Context.DrawLine(edge,new(bounds.Left,y),new(inner.Left,y));
				paint.Context.DrawLine(edge,new(inner.Right,y),new(bounds.Right,y));
			}
			else
			{
				var x=bounds.Left+gap;
				paint.Context.DrawLine(edge,new(x,bounds.Top),new(x,inner.Top));
				paint.Context.DrawLine(edge,new(x,inner.Bottom),new(x,bounds.Bottom));
			}
	}
}
