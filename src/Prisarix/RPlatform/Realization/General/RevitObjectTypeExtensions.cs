/*
 * Maps each RevitObjectType value to the Revit selection ObjectType of the same name, case by
 * case. This way the mapping does not depend on the two enums sharing numeric values.
 */
using System;
using Autodesk.Revit.UI.Selection;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
	internal static class RevitObjectTypeExtensions
	{
		public static ObjectType GetRevitObjectType(this RevitObjectType objectType)
		{
			switch (objectType)
			{
				case RevitObjectType.Nothing:
					return ObjectType.Nothing;
				case RevitObjectType.Element:
					return ObjectType.Element;
				case RevitObjectType.PointOnElement:
					return ObjectType.PointOnElement;
				case RevitObjectType.Edge:
					return ObjectType.Edge;
				case RevitObjectType.Face:
					return ObjectType.Face;
				case RevitObjectType.LinkedElement:
					return ObjectType.LinkedElement;
				// A value outside the six named cases, such as an integer cast to the enum, throws
				// instead of being mapped silently.
				default:
					throw new ArgumentOutOfRangeException(nameof(objectType), objectType, null);
			}
		}
	}
}
