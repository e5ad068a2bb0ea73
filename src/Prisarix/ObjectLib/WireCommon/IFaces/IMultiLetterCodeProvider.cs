/*
 * Exposes a read-write multi-letter code and the IsOwnMultiLetterCode flag, and both appear under
 * the data property category.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.CAE.Model.Markable;

namespace Prisarix.ObjectLib.WireCommon.IFaces;

public interface IMultiLetterCodeProvider
{
    /// <summary>
    /// The Markable attribute also lets this code be used for marking, under the same localized
    /// label as the property.
    /// </summary>
    [Property(Text = WireCommonLocalizationDictionary.MultiletterCode, Category = PlatformLocalizationDictionary.Data)]
    [Markable(WireCommonLocalizationDictionary.MultiletterCode)]
    string MultiLetterCode { get; set; }

    [Property(Text = WireCommonLocalizationDictionary.IsOwnMultiLetterCode, Category = PlatformLocalizationDictionary.Data)]
    bool IsOwnMultiLetterCode { get; set; }
}
