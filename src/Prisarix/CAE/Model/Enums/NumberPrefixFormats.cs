using Prisarix.CAE.Model.Localization;
using Prisarix.Reflection;

namespace Prisarix.CAE.Model.Enums {
  /// <summary>
  /// Digit padding for numbers; D2 to D5 show as 01 to 00001, matching their DefaultLocalizeValue
  /// texts.
  /// </summary>
  [EnumAttribute()]
  public enum NumberPrefixFormats {
    /// <summary>
    /// Zero means no padding, which is also the enum default.
    /// </summary>
    [EnumValueAttribute(CaeModelLocalizationDictionary.PrefixNumberNo)]NotSpecified = 0,
    [EnumValueAttribute(CaeModelLocalizationDictionary.PrefixNumberD2)]D2 = 1,
    [EnumValueAttribute(CaeModelLocalizationDictionary.PrefixNumberD3)]D3 = 2,
    [EnumValueAttribute(CaeModelLocalizationDictionary.PrefixNumberD4)]D4 = 3,
    [EnumValueAttribute(CaeModelLocalizationDictionary.PrefixNumberD5)]D5 = 4,

    // The fire alarm numbering's names for the same formats (a number of two to five digits).
    DigitTwo = D2,
    DigitThree = D3,
    DigitFour = D4,
    DigitFive = D5
  }
}
