using System;
using System.Globalization;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.Data;
using Prisarix.PipingDB.Localization;

namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// A catalogue pipe: nominal and outer diameter, wall thickness and the thickness of insulation built into
    /// the pipe, in millimetres.
    /// </summary>
    [DataType(Name = "Pipe", Text = PipingDBLocalizationDictionary.Трубы)]
    public sealed class DbPipe : DbAcadDevice, IDbPipe
    {
        /// <summary>The empty pipe that stands for a reference that could not be read.</summary>
        public static IDbObject EmptyObjRef { get; private set; }

        /// <inheritdoc />
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // Kept per type, so every pipe shares the last empty object set.
            EmptyObjRef = emptyObject;
        }

        /// <inheritdoc />
        [DataFieldPrimitive(Name = "Diameter", Text = PipingDBLocalizationDictionary.Диаметр_Dу)]
        public double Diameter { get; set; }

        /// <inheritdoc />
        [DataFieldPrimitive(Name = "OutDiameter", Text = PipingDBLocalizationDictionary.Наружний_диаметрTb)]
        public double OutDiameter { get; set; }

        /// <inheritdoc />
        [DataFieldPrimitive(Name = "WallThickness", Text = PipingDBLocalizationDictionary.ТолщинаСтенкиTb)]
        public double WallThickness { get; set; }

        /// <summary>The thickness of the insulation built into the pipe; zero for a bare pipe.</summary>
        [DataFieldPrimitive(Name = "InsulationThickness", Text = PipingDBLocalizationDictionary.ВстроеннаяИзоляцияМм_0_)]
        public double InsulationThickness { get; set; }

        /// <summary>The name of the pipe's water-supply kind; empty when the catalogue sets none.</summary>
        [DataFieldPrimitive(Name = "WsPipeKind", Text = PipingDBLocalizationDictionary.ВидТрубыОборудования)]
        public string WsPipeKindName { get; set; } = string.Empty;

        /// <summary>The name of the pipe's sewer kind; empty when the catalogue sets none.</summary>
        [DataFieldPrimitive(Name = "SewerPipeKind", Text = PipingDBLocalizationDictionary.ВидКанализации)]
        public string SewerPipeKindName { get; set; } = string.Empty;

        /// <inheritdoc />
        [DataFieldParent(Name = "PipePreassureLoss", Text = PipingDBLocalizationDictionary.ГидравлическоеСопротивлениеМетра)]
        public DbPipePreassureLoss PipePreassureLoss { get; set; }

        /// <inheritdoc />
        [DataFieldParent(Name = "CoefficientOfLocalResistance", Text = PipingDBLocalizationDictionary.CoefficientOfLocalResistance)]
        public DbCoefficientOfLocalResistance CoefficientOfLocalResistance { get; set; }

        /// <inheritdoc />
        [DataFieldPrimitive(Name = "PipeMaterial")]
        public PipeMaterial PipeMaterial { get; set; }

        /// <summary>How the pipe is joined at a riser junction; AutoSelect lets the junction choose its fitting.</summary>
        [DataFieldPrimitive(Name = "LinkType")]
        public LinkTypes LinkType { get; set; }

        /// <summary>The pipe's water-supply kind.</summary>
        public WSPipeKind WsPipeKind => new WSPipeKind(WsPipeKindName);

        /// <summary>The pipe's sewer kind.</summary>
        public SewerPipeKind SewerPipeKind => new SewerPipeKind(SewerPipeKindName);

        /// <summary>Whether the pipe comes with insulation built in.</summary>
        public bool HasInsulation => InsulationThickness > 0;

        /// <summary>The larger of the outer and the nominal diameter, so an unset outer diameter still sizes the pipe.</summary>
        public double BiggestDiameter => Math.Max(OutDiameter, Diameter);

        /// <summary>
        /// The diameter to use where the nominal one is unset: the inner diameter from the outer diameter and
        /// the wall, or the outer diameter where the wall is unset.
        /// </summary>
        public double DefaultDiameter
        {
            get
            {
                var inner = OutDiameter - 2 * WallThickness;
                return inner > 0 ? inner : OutDiameter;
            }
        }

        /// <summary>The size written in notes: outer diameter by wall thickness, e.g. "32x2.5".</summary>
        public string NotePipeSize =>
            OutDiameter.ToString(CultureInfo.InvariantCulture) + "x" + WallThickness.ToString(CultureInfo.InvariantCulture);

        /// <inheritdoc />
        public string DbSort => Sort;

        /// <summary>A pipe's width is its outer diameter.</summary>
        public override double Width
        {
            get => BiggestDiameter;
            set { }
        }

        /// <summary>A pipe's height is its outer diameter.</summary>
        public override double Height
        {
            get => BiggestDiameter;
            set { }
        }

        /// <summary>A catalogue pipe has no length of its own.</summary>
        public override double Depth
        {
            get => 0;
            set { }
        }
    }
}
