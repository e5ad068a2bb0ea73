/*
 * Builds a feeder level named "FiderLevel" with ten child levels added to Levels in a fixed order:
 * phase, two contact blocks, then TA, TAN, PA, PV, PI, PK and PN. The first three get no
 * WidgetName here, so SchemaDwgMaker skips them until one is set. The other seven use their level
 * name as the anchor widget name. The properties return the same objects that sit in Levels, so
 * setting BlockName through a property changes what is drawn. OldName, when set, becomes the one
 * fallback block name.
 */
using Prisarix.Studio.Reflection;
using System.Collections.Generic;

namespace Prisarix.Electrica
{
    [ItemSerializable]
    public sealed class SchemaFiderLevel : SchemaColumnLevel
    {
        public SchemaFiderLevel()
            : base("FiderLevel")
        {
            PhaseLevel = new SchemaColumnLevel("PhaseLevel");
            Levels.Add(PhaseLevel);

            ContactBlockLevel1 = new SchemaColumnLevel("ContactBlockLevel1");
            Levels.Add(ContactBlockLevel1);

            ContactBlockLevel2 = new SchemaColumnLevel("ContactBlockLevel2");
            Levels.Add(ContactBlockLevel2);

            TaLevel = new SchemaColumnLevel("TA") { WidgetName = "TA" };
            Levels.Add(TaLevel);
            TaNLevel = new SchemaColumnLevel("TAN") { WidgetName = "TAN" };
            Levels.Add(TaNLevel);

            PaLevel = new SchemaColumnLevel("PA") { WidgetName = "PA" };
            Levels.Add(PaLevel);
            PvLevel = new SchemaColumnLevel("PV") { WidgetName = "PV" };
            Levels.Add(PvLevel);
            PiLevel = new SchemaColumnLevel("PI") { WidgetName = "PI" };
            Levels.Add(PiLevel);
            PkLevel = new SchemaColumnLevel("PK") { WidgetName = "PK" };
            Levels.Add(PkLevel);
            PnLevel = new SchemaColumnLevel("PN") { WidgetName = "PN" };
            Levels.Add(PnLevel);
        }

        public SchemaColumnLevel ContactBlockLevel1 { get; }
        public SchemaColumnLevel ContactBlockLevel2 { get; }
        public SchemaColumnLevel PhaseLevel { get; }
        public SchemaColumnLevel TaLevel { get; }
        public SchemaColumnLevel TaNLevel { get; }
        public SchemaColumnLevel PaLevel { get; }
        public SchemaColumnLevel PvLevel { get; }
        public SchemaColumnLevel PiLevel { get; }
        public SchemaColumnLevel PkLevel { get; }
        public SchemaColumnLevel PnLevel { get; }

        [ItemPropertySerializable]
        public string OldName { get; set; }

        /// <summary>
        /// A null or empty OldName gives no fallback; otherwise it gives a one-item list holding
        /// OldName.
        /// </summary>
        public override List<string> OldBlockNames =>
            string.IsNullOrEmpty(OldName)
            ? new List<string>()
            : new List<string> { OldName };
    }
}
