/*
 * Groups cable checks under one container node and shows a localized correct or incorrect verdict,
 * with an optional bracketed note after it. SubChecks flattens nested containers of this same type
 * into one list of leaf items. Items of any other type, including other container kinds, are
 * returned as they are.
 */
using Prisarix.Et;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Electrica;

public class ElCableCheckPrpContainer : ElCalcCheckContainer
{
    public override string ToString()
    {
        string res;
        if (IsValid())
        {
            res = LocalizationManager.Localize(PlatformLocalizationDictionary.Корректно);
        }
        else
        {
            res = LocalizationManager.Localize(PlatformLocalizationDictionary.НеКорректно);
        }
        if (string.IsNullOrEmpty(ExtraStr))
        {
            return res;
        }
        // With ExtraStr set to a note X, the result is the localized verdict followed by " [X]".
        return res + " [" + ExtraStr + "]";
    }

    [PropertyAttribute(Text = WireCommonLocalizationDictionary.ПоследняяСостоящаяПроверка, ReadOnly = true)]
    public List<EtPowerCalcItem> SubChecks
    {
        get
        {
            List<EtPowerCalcItem> res = new List<EtPowerCalcItem>();
            foreach (EtPowerCalcItem col in Children.OfType<EtPowerCalcItem>())
            {
                // Recursion follows only this container type, so an ElCalcCheckContainer of
                // another kind is added as one item and not expanded.
                if (col is ElCableCheckPrpContainer)
                {
                    res.AddRange((col as ElCableCheckPrpContainer).SubChecks);
                }
                else
                {
                    res.Add(col);
                }
            }
            return res;
        }
    }

    public string ExtraStr { get; set; } = string.Empty;
}
