/*
 * Defines the heating project type and the creator that the Project attribute names. The attribute
 * supplies the name, icon and description, and ToString returns the localized project name.
 */
namespace Prisarix.Heating
{
    using Heating.AddIn;
    using Heating.AddIn.Localization;
    using Images = Heating.AddIn.Images;
    using Prisarix.Platform;
    using Prisarix.Platform.Localization;
    using Prisarix.CAE.Project;
    using Prisarix.Studio.Attributes;
    using Prisarix.Studio.Solution;


    // ReSharper disable once InconsistentNaming
    [Project(Name = "Отопление",
        Text = PlatformLocalizationDictionary.ИмяИнструмента,
        Category = PlatformLocalizationDictionary.ИмяИнструмента,
        Description = HtAddinLocalizationDictionary.ПроектПоОтоплению,
        Creator = typeof(HtProjectCreator),
        Icon = Images.HeatPrj,
        IconSmall = Images.HeatPrj16)]
    public sealed class HtProject : CaeProject
    {
        /// <summary>
        /// The name is localized each time ToString is called, so it follows the current UI
        /// language.
        /// </summary>
        public override string ToString() => HtAddinLocalizationDictionary.ПроектОтопления.GetLocalizedString<HtAddinLocalizationDictionary>();
    }
    // ReSharper disable once InconsistentNaming
    sealed class HtProjectCreator: IObjectCreator
    {
        /// <summary>
        /// Returns a new, empty project on each call.
        /// </summary>
        public object Create()
        {
            return new HtProject();
        }
    }
}
