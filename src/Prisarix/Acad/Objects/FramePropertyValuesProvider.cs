/*
 * Supplies drop-down value lists for block data fields from a static cache of values already used
 * in the drawing. The cache fills lazily on the first UsedValues call: a new net is created, every
 * object of a bank collection is opened into it, and each block object's field values are
 * collected. Until that load, Add does nothing. After Clear, the next read reloads everything from
 * the drawing.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Utils;

namespace Prisarix.Acad.Objects
{
    public sealed class FramePropertyValuesProvider : Studio.ValueListConverterNonExclusive<object, string>
    {
        private readonly string _propertyName;

        public FramePropertyValuesProvider(string propName)
        {
            _propertyName = propName;
        }

        /// <summary>
        /// The argument is ignored; the list depends only on the property name given to the
        /// constructor.
        /// </summary>
        protected override List<string> GetValues(object objects)
        {
            return FramePropertyValuesCache.UsedValues(_propertyName);
        }
    }

    public static class FramePropertyValuesCache
    {
        /// <summary>
        /// Null means not loaded, and Clear returns to this state. Keys are field names, and each
        /// list holds distinct values in the order they were added.
        /// </summary>
        private static Dictionary<string, List<string>> _usedValues;

        public static void Clear()
        {
            _usedValues = null;
        }

        public static void Add(string propName, string value)
        {
            // Before the first load, values are dropped rather than starting a partial cache,
            // since Load later reads every value from the drawing anyway.
            if (_usedValues == null)
                return;

            if (!_usedValues.ContainsKey(propName))
                _usedValues.Add(propName, new List<string>());

            var values = _usedValues[propName];

            // List.Contains compares strings case-sensitively, so "A" and "a" are both kept.
            if (values.Contains(value))
                return;

            values.Add(value);
        }

        public static List<string> UsedValues(string propName)
        {
            if (_usedValues == null)
                Load();

            // An unknown field gets a new empty list that is not stored. A known field gets the
            // cached list itself, so later Add calls appear in it.
            if (!_usedValues.TryGetValue(propName, out var values))
                return new List<string>();

            return values;
        }

        private static void Load()
        {
            var net = CwPlatform.ResolveNotNull<Prisarix.Acad.Net.IAcadNetFactory>().NewNet();
            LoadFrames(net);

            // The dictionary is created only after the frames are opened, and before the loop,
            // because Add ignores values while it is null.
            _usedValues = new Dictionary<string, List<string>>();

            foreach (var node in net.Nodes.ToList())
            {
                if (node is AcadBlockObject blockObject)
                {
                    var blockNames = blockObject.GetBlocksNames();
                    foreach (var blockName in blockNames)
                    {
                        foreach (var text in blockObject.GetBlockDataTexts(blockName))
                            Add(text, blockObject.GetBlockDataText(blockName, text));
                    }
                }
            }
        }

        private static void LoadFrames(Prisarix.Acad.IAcadNet net)
        {
            var bankProvider = CwPlatform.ResolveNotNull<Prisarix.Acad.Interop.NativeComponent.IWoBankCollection>();
            bankProvider.LoadBank();
            bankProvider.GetBankColl(out var coll, 112);

            foreach (var id in coll)
            {
                net.OpenObject(id);
            }
        }
    }
}
