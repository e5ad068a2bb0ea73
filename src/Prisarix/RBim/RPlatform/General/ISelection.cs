/*
 * User picking and the current selection: pick a reference, a typed element or a point, and read
 * or replace the selected ids.
 */
using Prisarix.Geometry.Objects;
using System.Collections.Generic;

namespace Prisarix.RBim.RPlatform.General
{
    public interface ISelection
    {
        IElementReference PickObject(RevitObjectType objectType, string prompt);

        /// <summary>
        /// Returns the factory's T, which must be a reference type that implements IRevitElement.
        /// </summary>
        T PickObject<T>(RevitObjectType objectType, ITypedRevitElementFactory<T> factory, string prompt) where T : class, IRevitElement;
        Position3D PickPoint(string promt);

        IEnumerable<RevitElementId> GetElementIds();
        void SetElementIds(IEnumerable<RevitElementId> elementIds);
    }
}
