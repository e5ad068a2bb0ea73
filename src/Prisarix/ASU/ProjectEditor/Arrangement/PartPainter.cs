using System.Windows;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
/// Художник элементов установки; подклассы рисуют каждый свой вид элементов.
/// </summary>
internal abstract class PartPainter
{
	/// <summary>
	/// Вытянут ли элемент по высоте.
	/// </summary>
	protected static bool IsVertical(Rect bounds) => bounds.Height > bounds.Width;

	/// <summary>
	/// Рисует элемент <paramref name="part"/> в пределах <paramref name="bounds"/>.
	/// </summary>
	public abstract void Paint(PlatePaint paint, Rect bounds, ArrangedPartView part);
}
