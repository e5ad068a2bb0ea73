namespace Prisarix.Piping.Common.SelectEquipment
{
    /// <summary>
    /// Property-grid categories of the equipment-selection groups; constants so that they can stand
    /// in attribute arguments.
    /// </summary>
    public static class PlatformPropertyCategories
    {
        /// <summary>
        /// The data particular to the equipment of the group: its catalogue device, pipe series and
        /// calculated diameters.
        /// </summary>
        public const PlatformLocalizationDictionary Specific = PlatformLocalizationDictionary.Оборудование;
    }
}
