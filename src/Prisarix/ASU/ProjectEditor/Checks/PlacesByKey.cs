using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ASU.ProjectEditor.Checks
{
	/// <summary>
	/// The project's places by their spatial keys, shared by the fault searches.
	/// </summary>
	internal static class PlacesByKey
	{
		public static ConstantDictionary<SpatialKey, DbSpatialPlace> Of(SpatialModel spatial)
		{
			Guard.ThrowIf.Argument.IsNull(spatial);

			ConstantDictionary<SpatialKey, DbSpatialPlace>.Builder places = ConstantDictionary.CreateBuilder<SpatialKey, DbSpatialPlace> (0);
			// Levels are walked in their order, so on a repeated key the place on the earliest
			// level is kept.
			foreach (DbSpatialPlace place in spatial.Levels.InOrder.SelectMany (level => spatial.Places.On (level)))
			{
				/* Should a key repeat, the first place holding it wins. */
				places.TryAdd (SpatialKey.Of (place), place);
			}

			return places.MoveToConstant ();
		}
	}
}
