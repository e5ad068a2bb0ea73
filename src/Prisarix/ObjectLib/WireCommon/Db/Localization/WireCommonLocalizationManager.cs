namespace Prisarix.ObjectLib.WireCommon.Db.Localization
{
    using Prisarix.ObjectLib.ESN.Db.Localization;
    using Prisarix.Platform.Localization;

    /// <summary>
    /// Localized texts of the lighting context-menu commands, read from the dictionaries in the
    /// current language each time they are asked for.
    /// </summary>
    public static class WireCommonLocalizationManager
    {
        /// <summary>
        /// Caption of the lighting command in the CAD context menu.
        /// </summary>
        public static string CalcLight => WireCommonLocalizationDictionary.LightCalculation.GetLocalizedString();

        /// <summary>
        /// Prompt for the number of the switch section (key) to connect to or disconnect from.
        /// </summary>
        public static string DiapCount => ElsLocalizationDictionary._КлавишиВыключателя.GetLocalizedString();
    }
}
