/*
 * Serializable structures that describe a bus of fiders for a schema shell: an ordered list of
 * entries, each wrapping a fider or marking a border. AppendFiders adds one entry per fider and
 * sets the sub-input value only on input fiders. AppendBorder adds a fider-less entry that carries
 * only the start flag. The name properties are computed and have empty setters, so they are
 * written out but any value assigned to them, including one read back, has no effect.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Studio.Reflection;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica
{
    [ItemSerializable]
    public class ElSchemaShellBorder : ElShellBusStructure
    {
        [ItemPropertySerializable]
        public bool IsStartShell { get; set; } = true;

        /// <summary>
        /// Always reports the fixed type name; assignments are discarded.
        /// </summary>
        [ItemPropertySerializable]
        public string BorderName { get { return "ElSchemaShellBorder"; } set { } }

        public IShell Shell { get; init; }
    }

    [ItemSerializable]
    public class ElShellBusStructure
    {
        [ItemPropertySerializable]
        public List<ElShellBusFider> Fiders { get; } = new List<ElShellBusFider>();

        /// <summary>
        /// Entries keep the order of the input sequence; isSubInput is applied only to input
        /// fiders, so every other entry keeps IsSubInput false.
        /// </summary>
        internal void AppendFiders(IEnumerable<CaeFider> fiders, bool isSubInput = false)
        {
            foreach (CaeFider fider in fiders)
            {
                var busFider = new ElShellBusFider(fider);
                Fiders.Add(busFider);
                if (fider.FiderType == DbFider.FiderTypeEnum.INPUT_FIDER)
                    busFider.IsSubInput = isSubInput;
            }
        }

        /// <summary>
        /// The new entry has no fider, so its FiderName reports "NULL" and only IsStartBorder
        /// distinguishes it.
        /// </summary>
        internal void AppendBorder(object block, bool isStart)
        {
            var busFider = new ElShellBusFider(null)
            {
                IsStartBorder = isStart
            };
            Fiders.Add(busFider);
        }
    }

    [ItemSerializable]
    public sealed class ElShellBusFider
    {
        [ItemPropertySerializable]
        public bool IsStartBorder { get; set; } = true;

        public ElShellBusFider(Prisarix.CAE.CaeFider fider)
        {
            Fider = fider;
        }

        /// <summary>
        /// Falls back to the text NULL for border entries that wrap no fider.
        /// </summary>
        [ItemPropertySerializable]
        public string FiderName { get { return Fider!=null ? Fider.TitleName : "NULL"; } set { } }

        public CaeFider Fider { get; }

        [ItemPropertySerializable]
        public bool IsSubInput { get; set; }

        public object BusObject { get; set; }
    }
}
