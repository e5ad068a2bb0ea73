/*
 * Fills a register row from a schema wire produced by the cable algorithms, reading both ends, the
 * cable element and the labelled end objects from SchemaWire when they are requested. SchemaWire
 * must be set before any of these is read, because each one dereferences it without a null check.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Electrica.Localization;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.Electrica.Reports
{
    /// <summary>
    /// Запись в справочнике по кабелям, которая получает данные из кабелей (алгоритмы)
    /// </summary>
    public class ElCalcCableDicRecord : ElCableDicRecordBase
    {
        public ElCalcCableDicRecord(string traceCanalsName, string traceCanalsLength, string traceCanalSizes, bool aggregateSameCableSupports)
            : base(traceCanalsName, traceCanalsLength, traceCanalSizes, aggregateSameCableSupports)
        {
        }

        [CableRegisterField(Text = WireCommonLocalizationDictionary.ЭлементКабеля, Category = ElectricaCoreLocalizationDictionary.Кабель_БД)]
        public virtual ElWire Wire
        {
            get
            {
                // A schema wire without a cable element reports the ElWire empty reference instead
                // of its null element.
                if (SchemaWire.CabelWire == null)
                {
                    return ElWire.EmptyObjRef as ElWire;
                }
                return SchemaWire.CabelWire;
            }
        }

        public SchemaWire SchemaWire
        {
            get;
            set;
        }

        public override IAcadObject ObjectFrom
        {
            get
            {
                // A start element without a node gives a null start object, which the base class
                // shows as an empty label and a null room.
                return SchemaWire.PrevElement.ElementNode?.ItemObject as IAcadObject;
            }
            // Ends come from the schema wire, so assigned values are ignored.
            set { }
        }

        public override IAcadObject ObjectTo
        {
            get
            {
                return SchemaWire.EndElement.ElementNode?.ItemObject as IAcadObject;
            }
            set { }
        }

        public override ILabeledObject MarkingObjectFrom
        {
            get
            {
                var node = SchemaWire.PrevElement.ElementNode;
                // An end node that uses its own marking supplies its marking object; otherwise the
                // base rule takes the labelled main owner of the end object. The base labels and
                // comments read this property, so this choice changes them too.
                if (node != null && node.UseOwnMarking)
                {
                    return SchemaWire.PrevElement.ElementNode.MarkingObject;
                }

                return base.MarkingObjectFrom;
            }
        }

        public override ILabeledObject MarkingObjectTo
        {
            get
            {
                var node = SchemaWire.EndElement.ElementNode;
                if (node != null && node.UseOwnMarking)
                {
                    return SchemaWire.EndElement.ElementNode.MarkingObject;
                }

                return base.MarkingObjectTo;
            }
        }
    }
}
