/*
 * Append-only list of graphics. Each Add returns the new item's position, which stays valid
 * because nothing removes items.
 */
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Prisarix.EBimSerializer.Serialize.Shapes;

namespace Prisarix.EBimSerializer.Serialize
{
    public sealed class GraphicObjects
    {
        private readonly List<IEBimGraphic> _objects = new List<IEBimGraphic>();

        public int Add(IEBimGraphic graphicObject)
        {
            Guard.ThrowIf.Argument.IsNull(graphicObject, nameof(graphicObject));
            _objects.Add(graphicObject);
            return _objects.Count - 1;
        }

        /// <summary>
        /// An out-of-range index throws from the underlying List.
        /// </summary>
        public IEBimGraphic this[int index] => _objects[index];

        public int Count => _objects.Count;
    }
}
