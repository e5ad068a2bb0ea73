/*
 * Supplies three predefined brushes, black, window and white, for drawing code.
 */
namespace Prisarix.Studio.Drawing
{
	public interface IDrawBrushes
	{
		IDrawBrush Black { get; }
		IDrawBrush Window { get; }
		IDrawBrush White { get; }
	}
}
