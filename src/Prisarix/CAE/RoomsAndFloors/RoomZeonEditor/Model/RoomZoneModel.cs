/*
 * Immutable snapshot of one contour rectangle holding its index, a non-null name, height, width
 * and area, as produced for listing and editing.
 */
using Guard;

namespace Prisarix.CAE.RoomsAndFloors.RoomZeonEditor.Model;

public sealed class RoomZoneModel
{
	public RoomZoneModel(int index, string name, double height, double width, double area)
	{
		Ensure.That(name).IsNotNull();

		Index = index;
		Name = name;
		Height = height;
		Width = width;
		Area = area;
	}

	public int Index { get; }
	
	public string Name { get; }
	
	public double Height { get; }

	public double Width { get; }
	
	public double Area { get; }
}
