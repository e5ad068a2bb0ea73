/*
 * Collects the translatable strings of the UGOs in the current file and applies translations back
 * to them. GetLocalizeUgoBaseDictionary adds each description and catalog path as a key with an
 * empty value. After the values are filled in, SetLocalizeUgoBase replaces those fields and writes
 * each UGO back to its block. Neither method reassigns its ref parameter; extraction changes only
 * the passed dictionary instance.
 */
using Prisarix.Acad.Interop.NativeComponent;
using System.Collections.Generic;
using IWoUgoManager = Prisarix.Acad.Interop.NativeComponent.IWoUgoManager;

namespace Prisarix.Acad.UgoBase;

public sealed class UgoBaseStringExtractor
{
    private readonly IWoUgoManager _woUgoManager;

    public UgoBaseStringExtractor(IWoUgoManager woUgoManager)
    {
        _woUgoManager = woUgoManager;
    }

    public void GetLocalizeUgoBaseDictionary(ref IDictionary<string, string> localizeDictionary)
    {
        _woUgoManager.GetUgoListFromCurFile(out var ugoBase);
        foreach (var ugo in ugoBase)
            GetUgoLocalizeInfo(ugo, localizeDictionary);
    }

    public void SetLocalizeUgoBase(ref IDictionary<string, string> localizeDictionary)
    {
        _woUgoManager.GetUgoListFromCurFile(out var ugos);
        foreach (var ugo in ugos)
            LocalizeUgo(ugo, localizeDictionary);
    }

    private void LocalizeUgo(WoUgoData ugo, IDictionary<string, string> localizeDictionary)
    {
        ugo.UgoCatalogPath = GetLocalizeString(localizeDictionary, ugo.UgoCatalogPath);
        ugo.UgoElemDesc = GetLocalizeString(localizeDictionary, ugo.UgoElemDesc);
        ObjectId id = default;
        // The block is looked up by name alone, with an empty file name. A UGO whose name does not
        // resolve keeps its block data unchanged.
        _woUgoManager.GetUgoId(out id, string.Empty, ugo.UgoName);
        if (id.IsNull) return;
        _woUgoManager.SetBlockUgoData(id, ugo);
    }

    private void GetUgoLocalizeInfo(WoUgoData ugo, IDictionary<string, string> localizeDictionary)
    {
        SetToDictionary(localizeDictionary, ugo.UgoElemDesc);
        SetToDictionary(localizeDictionary, ugo.UgoCatalogPath);
    }

    private void SetToDictionary(IDictionary<string, string> localizeDictionary, string origVal)
    {
        // Existing keys are left as they are, so running extraction again keeps any translations
        // already entered.
        if (localizeDictionary.ContainsKey(origVal)) return;
        localizeDictionary.Add(origVal, string.Empty);
    }

    private string GetLocalizeString(IDictionary<string, string> localizeDictionary, string origVal)
    {
        // Falls back to the original text when the key is missing or its translation is empty; for
        // example, a path mapped to an empty string stays untranslated.
        if (!localizeDictionary.ContainsKey(origVal)) return origVal;
        var locVal = localizeDictionary[origVal];
        if (string.IsNullOrEmpty(locVal)) return origVal;
        return locVal;
    }
}
