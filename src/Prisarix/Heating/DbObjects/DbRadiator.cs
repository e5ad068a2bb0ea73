using Prisarix.CAE.Db.DbDevice;
using Prisarix.Data;
using Prisarix.Heating.DB.Localization;

namespace Prisarix.Heating.DbObjects
{
    /// <summary>
    /// A heating device of the catalogue (a panel or sectional radiator, or a convector): its sizes and stub
    /// axes in millimetres, and the data of its heat output. For a sectional radiator the length, volume and
    /// power are those of one section.
    /// </summary>
    [DataType(Name = "Radiator", Text = HtDbLocalizationDictionary.Радиатор)]
    public sealed class DbRadiator : DbAcadDevice
    {
        /// <summary>The empty device that stands for a reference that could not be read.</summary>
        public static IDbObject EmptyObjRef { get; private set; }

        /// <inheritdoc />
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // Kept per type, so every device shares the last empty object set.
            EmptyObjRef = emptyObject;
        }

        /// <summary>The kind of the device.</summary>
        [DataFieldPrimitive(Name = "RadiatorType", Text = HtDbLocalizationDictionary.ОтопительныйПриборТип)]
        public RadiatorType RadiatorType { get; set; }

        /// <summary>How the pipes come to the device.</summary>
        [DataFieldPrimitive(Name = "RadiatorConnectionType")]
        public RadiatorConnectionType RadiatorConnectionType { get; set; }

        /// <summary>Where the catalogue puts the stubs.</summary>
        [DataFieldPrimitive(Name = "HorizontalChokePositionStrategy")]
        public ChokePositionStrategy HorizontalChokePositionStrategy { get; set; }

        /// <summary>The length of the device, or of one section of a sectional radiator.</summary>
        [DataFieldPrimitive(Name = "Length", Text = HtDbLocalizationDictionary.Длина)]
        public double Length { get; set; }

        /// <summary>The width is the length.</summary>
        public override double Width
        {
            get => Length;
            set => Length = value;
        }

        /// <inheritdoc />
        [DataFieldPrimitive(Name = "Height")]
        public override double Height { get; set; }

        /// <inheritdoc />
        [DataFieldPrimitive(Name = "Depth")]
        public override double Depth { get; set; }

        /// <summary>The distance between the front and back stubs.</summary>
        [DataFieldPrimitive(Name = "WheelbaseDepth")]
        public double WheelbaseDepth { get; set; }

        /// <summary>The distance of the left vertical stub axis from the left edge.</summary>
        [DataFieldPrimitive(Name = "LeftAxisPosition")]
        public double LeftAxisPosition { get; set; }

        /// <summary>The distance of the right vertical stub axis from the left edge.</summary>
        [DataFieldPrimitive(Name = "RightAxisPosition")]
        public double RightAxisPosition { get; set; }

        /// <summary>The height of the upper horizontal stub axis above the bottom.</summary>
        [DataFieldPrimitive(Name = "UpperAxisPosition")]
        public double UpperAxisPosition { get; set; }

        /// <summary>The height of the lower horizontal stub axis above the bottom.</summary>
        [DataFieldPrimitive(Name = "LowerAxisPosition")]
        public double LowerAxisPosition { get; set; }

        /// <summary>The nominal heat output, W, of the device or of one section.</summary>
        [DataFieldPrimitive(Name = "DbPower")]
        public double DbPower { get; set; }

        /// <summary>The nominal heat flow density, W/m².</summary>
        [DataFieldPrimitive(Name = "NominalHeatFlowDensity")]
        public double NominalHeatFlowDensity { get; set; }

        /// <summary>The heating area, m², of the device or of one section.</summary>
        [DataFieldPrimitive(Name = "HeatArea")]
        public double HeatArea { get; set; }

        /// <summary>The water volume, l, of the device or of one section.</summary>
        [DataFieldPrimitive(Name = "Volume")]
        public double Volume { get; set; }

        /// <summary>The exponent of the temperature head in the heat output formula.</summary>
        [DataFieldPrimitive(Name = "N")]
        public double N { get; set; }

        /// <summary>The exponent of the coolant flow in the heat output formula.</summary>
        [DataFieldPrimitive(Name = "P")]
        public double P { get; set; }

        /// <summary>The correction for the number of sections (β1).</summary>
        [DataFieldPrimitive(Name = "BetaCoefficient1")]
        public double BetaCoefficient1 { get; set; } = 1;

        /// <summary>The correction for the way the device is mounted (β2).</summary>
        [DataFieldPrimitive(Name = "BetaCoefficient2")]
        public double BetaCoefficient2 { get; set; } = 1;

        /// <summary>The local resistance coefficient of the device.</summary>
        [DataFieldPrimitive(Name = "LocalResistanceCoefficient")]
        public double LocalResistanceCoefficient { get; set; }
    }
}
