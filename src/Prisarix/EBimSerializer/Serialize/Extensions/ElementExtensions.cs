/*
 * Maps an Element to and from SerializableElement. Only the position changes form, through ToPoint
 * and ToPosition, and every other field is passed along as it is.
 */
using Prisarix.EBimSerializer.Serialize.SerializableObjects;
using Prisarix.Geometry.Objects;

namespace Prisarix.EBimSerializer.Serialize.Extensions
{
    internal static class ElementExtensions
    {
        internal static SerializableElement ToSerializableElement (this Element element)
        {
            Guard.ThrowIf.Argument.IsNull (element, nameof (element));
            return new SerializableElement (element.Category, element.Position.ToPoint (), element.Properties, element.Transformation, element.FamilyName, element.GraphicIndices, element.GlobalId);
        }

        internal static Element ToElement (this SerializableElement serializableElement)
        {
            Guard.ThrowIf.Argument.IsNull (serializableElement, nameof (serializableElement));
            // The Element constructor takes no graphic indices, so they are set in the
            // initializer. The forward direction hands them straight to the SerializableElement
            // constructor.
            return new Element (serializableElement.Category, serializableElement.Position.ToPosition (), serializableElement.Properties, serializableElement.Transformation, serializableElement.FamilyName, serializableElement.GlobalId)
            {
                GraphicIndices = serializableElement.GraphicIndices
            };
        }
    }
}
