namespace Prisarix.Heating.DbObjects
{
    /// <summary>
    /// The kind of a heating device of the catalogue.
    /// </summary>
    public enum RadiatorType
    {
        /// <summary>A panel radiator, sized by its heating area.</summary>
        Radiator = 0,

        /// <summary>A sectional radiator, sized by its number of sections.</summary>
        Section = 1,

        /// <summary>The sectional radiator, under its full name.</summary>
        SectionRadiator = Section,

        /// <summary>A convector, sized by its heating area.</summary>
        Convector = 2
    }
}
