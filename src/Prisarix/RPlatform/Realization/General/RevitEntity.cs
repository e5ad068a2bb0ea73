/*
 * Wraps an extensible-storage Entity, either an existing one or a new empty entity for a given
 * schema, and passes typed field reads and writes to it. Positions are stored in metres and
 * rotations in radians, converted to and from Prisarix geometry types, so every reader and writer
 * of those fields must use the same units.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Prisarix.Common.Guard;
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RPlatform.Realization.Extensions;

namespace Prisarix.RPlatform.Realization.General
{
	internal sealed class RevitEntity : IRevitEntity
	{
		public RevitEntity(Entity entity)
		{
			Guard.ThrowIf.Argument.IsNull(entity, "entity");
			Entity = entity;
		}

		public RevitEntity(IRevitSchema schema)
		{
			// The schema must be a RevitSchema, because the cast to unwrap it fails for any other
			// IRevitSchema type.
			Entity = new Entity(((RevitSchema) schema).Schema);
		}

		public Entity Entity { get; }

		public void Set<T>(string fieldName, T value)
		{
			Entity.Set(fieldName, value);
		}

		public TSource Get<TSource>(string fieldName)
		{
			return Entity.Get<TSource>(fieldName);
		}

		public void Set<T>(string fieldName, T value, RevitDisplayUnitType displayUnitType)
		{
			// The display unit converts by underlying enum value to Revit's DisplayUnitType.
			Entity.Set(fieldName, value, (DisplayUnitType) displayUnitType);
		}

		public T Get<T>(string fieldName, RevitDisplayUnitType displayUnitType)
		{
			return Entity.Get<T>(fieldName, (DisplayUnitType) displayUnitType);
		}

		public Position3D GetPosition(string fieldName)
		{
			return Entity.Get<XYZ>(fieldName, DisplayUnitType.DUT_METERS).ToPosition3D();
		}

		public void SetPosition(string fieldName, Position3D position)
		{
			Entity.Set(fieldName, position.ToXyz(), DisplayUnitType.DUT_METERS);
		}

		public double GetRotation(string fieldName)
		{
			return Entity.Get<double>(fieldName, DisplayUnitType.DUT_RADIANS);
		}

		public void SetRotation(string fieldName, double angle)
		{
			Entity.Set(fieldName, angle, DisplayUnitType.DUT_RADIANS);
		}

		public bool IsValid => Entity.IsValid();
	}
}
