/*
 * A serializable 3D point whose X, Y and Z are stored in the database. They are shown as editable
 * properties in one shared category, ordered 100, 101 and 102.
 */
using Prisarix.Data;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Db.Space;

[ItemSerializable]
public sealed class Point3dItem
{
	[Property(
		Category = PlatformLocalizationDictionary.Перемещение,
		Text = PlatformLocalizationDictionary.Точка3D_X)]
	[PropertyOrder(100)]
	[DatabaseSerializable]
	public double X
	{
		get;
		set;
	}

	[Property(Category = PlatformLocalizationDictionary.Перемещение,
		Text = PlatformLocalizationDictionary.Точка3D_Y)]
	[PropertyOrder(101)]
	[DatabaseSerializable]
	public double Y
	{
		get;
		set;
	}

	[Property(Category = PlatformLocalizationDictionary.Перемещение,
		Text = PlatformLocalizationDictionary.Точка3D_Z)]
	[PropertyOrder(102)]
	[DatabaseSerializable]
	public double Z
	{
		get;
		set;
	}

	/// <summary>
	/// Builds a new Point3d from the current coordinates on each call.
	/// </summary>
	public Point3d ToPoint3d()
	{
		return new Point3d(X, Y, Z);
	}

	public override string ToString()
	{
		// The text form is Point3d's own ToString of the same coordinates.
		return $"{ToPoint3d()}";
	}
}
