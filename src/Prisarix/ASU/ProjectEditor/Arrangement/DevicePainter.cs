using System.Windows;
using System.Windows.Media;
using Prisarix.Common.Guard;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>Рисует оборудование: скруглённая плашка с подписью.</summary>
internal sealed class DevicePainter:PartPainter
{
	/// <summary>Кегль подписи.</summary>
	private const double LabelSize=11;
	/// <summary>Отступ подписи от краёв плашки.</summary>
	private const double LabelInset=3;

	/// <see cref="PartPainter.Paint"/>
	public override void Paint(PlatePaint paint,Rect bounds,ArrangedPartView part)
	{
		ThrowIf.Argument.IsNull(paint,nameof(paint));
		ThrowIf.Argument.IsNull(part,nameof(part));

		// The plate and its edge are always drawn; only the label depends on size.
		paint.Context.DrawRoundedRectangle(paint.Brush("DeviceBrush"),paint.Pen("DeviceEdgeBrush",1),bounds,2,2);

		// На маленькой плашке подпись не помещается.
		if(bounds.Width<LabelInset*4+LabelSize
			||bounds.Height<LabelInset*2+LabelSize)
			return;

		var box=new Rect(
			bounds.Left+LabelInset,
			bounds.Top+LabelInset,
			bounds.Width-LabelInset*2,
			bounds.Height-LabelInset*2);
		paint.Text(part.Title,box,LabelSize,"TextBrush");
	}
}
