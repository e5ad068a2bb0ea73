/*
 * Localization keys for area hierarchy labels, each with its default Russian text. The {0} entries
 * take one format argument, and the others end in an underscore.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Localization
{
    [ LocalizationEnum( "AreaHierarchyLocalizationDictionary" ) ]
    public enum AreaHierarchyLocalizationDictionary
    {
        [ DefaultLocalizeValue( "Территория {0}" ) ] Территория_0_,
        [ DefaultLocalizeValue( "Зона {0}" ) ]       Зона_0_,
        [ DefaultLocalizeValue( "территория_" ) ]    Территория_,
        [ DefaultLocalizeValue( "зона_" ) ]          Зона_,
        [ DefaultLocalizeValue( "здание_" ) ]        Здание_,
    }
}
