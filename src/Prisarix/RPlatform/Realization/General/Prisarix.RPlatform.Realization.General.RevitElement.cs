/*
 * Wraps a Revit element behind IRevitElement and exposes its name, category, parameters, bounding
 * box, location, geometry, extensible-storage entities and spatial queries. The constructor
 * captures the element, copies its integer id, and wraps its owning document, which supplies the
 * application for error dialogs and the geometry factory for converting geometry. Equality and
 * hashing use only the id, so two wrappers around the same element compare equal. Parameter
 * lookups return null when nothing matches, and sequence members are built lazily from Revit
 * results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Prisarix.Common.Guard;
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RBim.RPlatform.Resources;
using Prisarix.RBim.RPlatform.Types.Mechanical;
using Prisarix.RPlatform.Realization.Extensions;

namespace Prisarix.RPlatform.Realization.General
{
	/// <summary>
	/// Представляет элемент RevitApi
	/// </summary>
	public class RevitElement :
		IRevitElement,
		IEquatable<IRevitElement>
	{
		/// <summary>
		/// Cache for the element's parameter map, filled on first access through ParametersMap.
		/// </summary>
		private ParameterMap _parameterMap;

		public RevitElement(Element element)
		{
			Guard.ThrowIf.Argument.IsNull(element, nameof(element));

			Element = element;
			// The id is taken once from the element's integer value and used for all later
			// equality and hashing.
			Id = new RevitElementId(Element.Id.IntegerValue);
			Document = new RevitDocument(element.Document);
		}

		public IRevitDocument Document { get; }

		internal Element Element { get; }

		public RevitElementId Id { get; }

		public string UniqueId => Element.UniqueId;

		public string Name
		{
			get => Element.Name;
			set => Element.Name = value;
		}

		#region IRevitElement

		public string CategoryName => Element.Category.Name;

		public IReadOnlyList<IRevitElementParameter> GetOrderedParameters()
		{
			return Element.GetOrderedParameters()
				.Select(parameter=>new RevitElementParameter(parameter))
				.ToList();
		}

		public IRevitElementParameter GetParameter(Guid guid)
		{
			var result = Element.get_Parameter(guid);

			if (result != null)
			{
				return new RevitElementParameter(result);
			}

			return null;
		}

		/// <summary>
		/// The id is turned into a built-in parameter, so this looks up only built-in parameters,
		/// not shared or project ones.
		/// </summary>
		public IRevitElementParameter GetParameter(RevitElementId id)
		{
			var result = Element.get_Parameter(id.ToBuildInParameter());

			if (result != null)
			{
				return new RevitElementParameter(result);
			}

			return null;
		}

		public IRevitElementParameter GetParameter(string name)
		{
			var result = Element.LookupParameter(name);

			if (result != null)
			{
				return new RevitElementParameter(result);
			}

			return null;
		}

		public void SetParameter(Guid parameterGuid, string errorMessage, double value)
		{
			Guard.ThrowIf.Argument.IsNull(errorMessage, nameof(errorMessage));

			var parameter = Element.get_Parameter(parameterGuid);

			// A missing parameter is reported to the user through a task dialog and the method
			// returns without throwing, so callers cannot tell from the result whether the value
			// was set.
			if (parameter == null)
			{
				Document.Application.ShowTaskDialog(Strings.Ошибка, errorMessage);
				return;
			}

			parameter.Set(value);
		}

		public IEnumerable<IRevitElementParameter> Parameters
		{
			get
			{
				// Evaluated lazily, so each enumeration walks Element.Parameters again and creates
				// fresh wrappers.
				foreach (var parameter in Element.Parameters)
				{
					yield return new RevitElementParameter((Autodesk.Revit.DB.Parameter)parameter);
				}
			}
		}

		#endregion

		#region IRevitElementSpatial

		public BoundingBox3D BoundingBox
		{
			get
			{
				// A null view asks Revit for the model bounding box, not one for a particular
				// view; elements without one give null.
				var result = Element.get_BoundingBox(null);

				if (result != null)
				{
					return new BoundingBox3D(result.Max.ToPosition3D(), result.Min.ToPosition3D());
				}

				return null;
			}
		}

		public IEnumerable<IRevitElement> GetElementsInside()
		{
			// Each element found is fetched again by id from this element's document before it is
			// wrapped.
			return Element.GetElementsInside(Element.Document)
				.Select(e => new RevitElement(Element.Document.GetElement(e.Id)));
		}

		public IEnumerable<IRevitElement> GetElementsInside(IEnumerable<RevitElementId> categories)
		{
			Guard.ThrowIf.Argument.IsNull(categories, nameof(categories));

			// Each category id's integer is cast directly to BuiltInCategory, so ids must hold
			// built-in category values.
			return Element.GetElementsInside(Element.Document, categories.Select(id => (Autodesk.Revit.DB.BuiltInCategory)id.Id))
				.Select(e => new RevitElement(Element.Document.GetElement(e.Id)));
		}

		public IEnumerable<IRevitElement> GetIntersectingElements(IRevitDocument document)
		{
			return Element.GetIntersectingElements(((RevitDocument)document).Document)
				.Select(e => new RevitElement(e));
		}

		public IEnumerable<IRevitElement> GetBoundingBoxIntersectingElements(IRevitDocument document,
			IEnumerable<Type> matchingTypes, IEnumerable<RevitElementId> matchingCategories)
		{
			Guard.ThrowIf.Argument.IsNull(document, nameof(document));
			Guard.ThrowIf.Argument.IsNull(matchingTypes, nameof(matchingTypes));
			Guard.ThrowIf.Argument.IsNull(matchingCategories, nameof(matchingCategories));

			var m = matchingCategories.Select(id => (Autodesk.Revit.DB.BuiltInCategory) id.Id);

			return Element.GetBoundingBoxIntersectingElements(((RevitDocument) document).Document, matchingTypes, m)
				.Select(e => new RevitElement(e));
		}

		#endregion

		#region Implementation of IEquatable<IRevitElement>

		public bool Equals(IRevitElement other)
		{
			// Only the ids are compared, so this matches GetHashCode, which hashes the same id.
			return other != null && Id.Equals(other.Id);
		}

		#endregion

		#region Overrides

		public override bool Equals(object obj)
		{
			return Equals(obj as IRevitElement);
		}

		public override int GetHashCode()
		{
			return Id.GetHashCode();
		}

		public override string ToString()
		{
			return Element.Name;
		}

		#endregion

		#region Implementation of IRevitElementExtensible

		public IRevitEntity GetEntity(IRevitSchema schema)
		{
			return new RevitEntity(Element.GetEntity(((RevitSchema) schema).Schema));
		}

		public void SetEntity(IRevitEntity entity)
		{
			Element.SetEntity(((RevitEntity) entity).Entity);
		}

		#endregion

		#region Implementation of IRevitElement

		public RevitElementId CategoryId
		{
			get
			{
				var category = Element.Category;

				if (category != null)
				{
					return new RevitElementId(category.Id.IntegerValue);
				}

				// Elements without a category give the Invalid id instead of null.
				return RevitElementId.Invalid;
			}
		}

		#endregion

		#region Implementation of IRevitElement

		private ParameterMap ParametersMap
		{
			get { return _parameterMap ?? (_parameterMap = Element.ParametersMap); }
		}

		#endregion

		#region Implementation of IRevitElement

		/// <summary>
		/// Возвращает местоположение элемента
		/// </summary>
		public IRevitLocation Location
		{
			get
			{
				// A point location is tried first, then a curve location; any other kind of
				// location, or none, gives null.
				var point = Element.Location as Autodesk.Revit.DB.LocationPoint;

				if (point != null)
				{
					return new RevitLocationPoint(point);
				}

				var curve = Element.Location as Autodesk.Revit.DB.LocationCurve;

				if (curve != null)
				{
					return new RevitLocationCurve(curve);
				}

				return null;
			}
		}
		public IEnumerable<IGeometryObject> GetGeometry()
		{
			// ComputeReferences is turned on so the returned geometry carries references that
			// GetGeometryObjectFromReference and face-hosted placement can use later; the coarse
			// detail level limits how much geometry Revit produces.
			var options = new Autodesk.Revit.DB.Options { ComputeReferences = true, DetailLevel = Autodesk.Revit.DB.ViewDetailLevel.Coarse };
			var geometryElement = Element.get_Geometry(options);

			if (geometryElement == null)
			{
				yield break;
			}

			foreach (var geometryObject in geometryElement)
			{
				// Only objects the geometry factory can convert are yielded; an element with no
				// geometry gives an empty sequence.
				var geometry = GetGeometry(geometryObject);

				if (geometry != null)
				{
					yield return geometry;
				}
			}
		}

		public IGeometryObject GetGeometryObjectFromReference(IElementReference reference)
		{
			return GetGeometry(Element.GetGeometryObjectFromReference(((ElementReference) reference).Reference));
		}
		#endregion

		/// <summary>
		/// Conversion goes through the owning document's geometry factory, which can return null
		/// for objects it does not handle.
		/// </summary>
		private IGeometryObject GetGeometry(Autodesk.Revit.DB.GeometryObject geometryObject)
		{
			return Document.GeometryFactory.GeometryObjectFactory.Get(new Geometry.GeometryObject(geometryObject));
		}
	}
}
