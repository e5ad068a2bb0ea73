// Stand-in for Xbim, written from the callers: colours of surface styles.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Xbim.Common.Geometry
{
    /// <summary>
    /// A named colour, each channel from 0 to 1.
    /// </summary>
    public sealed class XbimColour
    {
        public XbimColour(string name, float red, float green, float blue, float alpha = 1)
        {
            Name = name;
            Red = red;
            Green = green;
            Blue = blue;
            Alpha = alpha;
        }

        public string Name { get; }

        public float Red { get; }

        public float Green { get; }

        public float Blue { get; }

        public float Alpha { get; }
    }

    /// <summary>
    /// Colours by name, in the order they were added.
    /// </summary>
    public sealed class XbimColourMap : IEnumerable<XbimColour>
    {
        private readonly List<XbimColour> _colours = new List<XbimColour>();

        public XbimColour this[string name] => _colours.FirstOrDefault(c => c.Name == name);

        public bool Contains(string name) => _colours.Any(c => c.Name == name);

        public void Add(XbimColour colour)
        {
            _colours.RemoveAll(c => c.Name == colour.Name);
            _colours.Add(colour);
        }

        public IEnumerator<XbimColour> GetEnumerator() => _colours.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
