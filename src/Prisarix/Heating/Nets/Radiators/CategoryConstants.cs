namespace Prisarix.Heating.Nets.Radiators
{
    /// <summary>
    /// The property-grid categories the heating devices (radiators, smooth-pipe registers) group
    /// their properties under; constants so that they can stand in attribute arguments and in
    /// <see cref="Prisarix.Reflection.CategoryOrdersAttribute"/>.
    /// </summary>
    public static class CategoryConstants
    {
        /// <summary>Common data of the device: name, mass.</summary>
        public const PlatformLocalizationDictionary Common = PlatformLocalizationDictionary.Общие;

        /// <summary>The main pipes of a register.</summary>
        public const PlatformLocalizationDictionary Main = PlatformLocalizationDictionary.Основное;

        /// <summary>How the device is picked from the catalogue.</summary>
        public const PlatformLocalizationDictionary Selection = PlatformLocalizationDictionary.Параметры;

        /// <summary>The overall dimensions of the device: length, depth, height.</summary>
        public const PlatformLocalizationDictionary Radiator = PlatformLocalizationDictionary.Габариты;

        /// <summary>Hydraulic data: local resistance, water volume.</summary>
        public const PlatformLocalizationDictionary General = PlatformLocalizationDictionary.Гидравлика;

        /// <summary>Everything else.</summary>
        public const PlatformLocalizationDictionary Other = PlatformLocalizationDictionary.Дополнительно;

        /// <summary>The data that define the device: its catalogue row.</summary>
        public const PlatformLocalizationDictionary Defining = PlatformLocalizationDictionary.Основные;

        /// <summary>How the device is shown: type, view, section count.</summary>
        public const PlatformLocalizationDictionary Displaying = PlatformLocalizationDictionary.Отображение;

        /// <summary>Where the device stands and how large it is.</summary>
        public const PlatformLocalizationDictionary Position = PlatformLocalizationDictionary.Габариты;

        /// <summary>Everything else.</summary>
        public const PlatformLocalizationDictionary Misc = PlatformLocalizationDictionary.Дополнительно;
    }

    /// <summary>
    /// Texts of the values the heating devices show both in the property grid and in the
    /// specification.
    /// </summary>
    public static class RegionConstants
    {
        /// <summary>The mass of the device, kg.</summary>
        public const PlatformLocalizationDictionary Mass = PlatformLocalizationDictionary.Масса_кг;

        /// <summary>The height of the device.</summary>
        public const PlatformLocalizationDictionary Height = PlatformLocalizationDictionary.Высота;
    }
}
