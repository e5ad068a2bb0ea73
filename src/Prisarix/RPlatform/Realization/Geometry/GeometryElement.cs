/*
 * Makes a host GeometryElement enumerable as wrapper geometry objects. Both interface
 * GetEnumerator methods route to one private iterator. That iterator skips null host items and
 * wraps each remaining item first as a plain GeometryObject. The factory then swaps this for the
 * most specific wrapper type. Enumeration is lazy, and each pass creates its own factory.
 */
using System.Collections;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.Geometry;

namespace Prisarix.RPlatform.Realization.Geometry
{
    sealed class GeometryElement : IGeometryElement
    {
        private Autodesk.Revit.DB.GeometryElement RevitGeometryElement { get; }

        public GeometryElement(Autodesk.Revit.DB.GeometryElement revitGeometryElement)
        {
            Guard.ThrowIf.Argument.IsNull(revitGeometryElement, nameof(revitGeometryElement));
            RevitGeometryElement = revitGeometryElement;
        }

        IEnumerator<IGeometryObject> IEnumerable<IGeometryObject>.GetEnumerator()
        {
            return GetEnumerator();
        }

        private IEnumerator<IGeometryObject> GetEnumerator()
        {
            var geometryObjectFactory = new GeometryObjectFactory();
            // The using block disposes the host enumerator even when the consumer stops early,
            // because disposing the iterator runs this block's cleanup.
            using (var iterator = RevitGeometryElement.GetEnumerator())
            {
                while (iterator.MoveNext())
                {
                    var revitObject = iterator.Current;
                    // Null host items are skipped, so the yielded count can be lower than the host
                    // element's item count.
                    if (revitObject != null)
                        yield return geometryObjectFactory.Get(new GeometryObject(revitObject));
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
