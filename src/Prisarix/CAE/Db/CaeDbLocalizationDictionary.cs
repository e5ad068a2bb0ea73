using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Db
{
    /// <summary>
    /// Display texts looked up through LocalizationManager: each member is a key, and its
    /// DefaultLocalizeValue is the text shown until a loaded translation for the dictionary named
    /// in LocalizationEnum replaces it. Members have no explicit values, so each number follows its
    /// position; texts ending in {n} placeholders are format strings whose callers pass that many
    /// arguments.
    /// </summary>
    [LocalizationEnum("CaeDbLocalizationDictionary")]
    public enum CaeDbLocalizationDictionary
    {
        [DefaultLocalizeValue("Full name")]
        FullName,
        [DefaultLocalizeValue("Order code")]
        OrderCode,
        [DefaultLocalizeValue("Product description")]
        ProductDescription,
        [DefaultLocalizeValue("Sort")]
        Sort,
        [DefaultLocalizeValue("Term cae material utility set")]
        Term_CaeMaterialUtilitySet,
        [DefaultLocalizeValue("Term category")]
        Term_Category,
        [DefaultLocalizeValue("Term category condition")]
        Term_Category_Condition,
        [DefaultLocalizeValue("Term category general")]
        Term_Category_General,
        [DefaultLocalizeValue("Term category material")]
        Term_Category_Material,
        [DefaultLocalizeValue("Term code")]
        Term_Code,
        [DefaultLocalizeValue("Term count per box")]
        Term_CountPerBox,
        [DefaultLocalizeValue("Term db sale unit")]
        Term_DbSaleUnit,
        [DefaultLocalizeValue("Term default material group")]
        Term_Default_MaterialGroup,
        [DefaultLocalizeValue("Term default material utility set name")]
        Term_Default_MaterialUtilitySetName,
        [DefaultLocalizeValue("Term manufacturer")]
        Term_Manufacturer,
        [DefaultLocalizeValue("Term mass")]
        Term_Mass,
        [DefaultLocalizeValue("Term material")]
        Term_Material,
        [DefaultLocalizeValue("Term material group")]
        Term_MaterialGroup,
        [DefaultLocalizeValue("Term standart")]
        Term_Standart,
        [DefaultLocalizeValue("Term protected depth")]
        Term_protected_Depth,
        [DefaultLocalizeValue("Term protected height")]
        Term_protected_Height,
        [DefaultLocalizeValue("Term protected width")]
        Term_protected_Width,
    }
}
