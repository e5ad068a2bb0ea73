/*
 * Writes a string-to-string localization dictionary to an XML file through
 * LocalizationXmlSerializer and reads it back as a dictionary keyed by each entry's default value.
 */
using JetBrains.Annotations;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using System;
using System.Collections.Generic;

namespace Prisarix.Acad.UgoBase;

public sealed class UgoBaseLocalizeSerializer
{
    private readonly LocalizationXmlSerializer _serializer;
    private readonly string _filePath;

    public UgoBaseLocalizeSerializer([NotNull] LocalizationXmlSerializer serializer, [NotNull] string filePath)
    {
        Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));
        Guard.ThrowIf.Argument.IsNull(serializer, nameof(serializer));
        _serializer = serializer;
        _filePath = filePath;
    }


    public void Serialize(IDictionary<string, string> locDictionary)
    {
        // With an empty path, Serialize does nothing. A null key or value throws before anything
        // is written, and any error from the serializer is swallowed.
        if (string.IsNullOrEmpty(_filePath)) return;
        var locInfo = new List<LocalizationStringInfo>();
        foreach (var key in locDictionary.Keys)
        {
            Guard.ThrowIf.Variable.IsNull(key, nameof(key));
            var strValue = locDictionary[key];
            Guard.ThrowIf.Variable.IsNull(strValue, nameof(strValue));
            // Each pair becomes an entry built with "-" and the key, carrying the translation as
            // Value.
            locInfo.Add(new LocalizationStringInfo("-", key)
            {
                Value = strValue
            });
        }

        try
        {
            _serializer.Serialize(_filePath, locInfo);
        }
        catch (Exception)
        {
        }
    }

    public IDictionary<string, string> Deserialize()
    {
        var dict = new Dictionary<string, string>();
        IEnumerable<LocalizationStringInfo> content;
        // A read failure or null content yields an empty dictionary rather than an exception.
        try
        {
            content = _serializer.Deserialize(_filePath);
        }
        catch (Exception)
        {
            return dict;
        }

        if (content == null)
        {
            return dict;
        }

        // When default values repeat, the first entry wins.
        foreach (var locInfo in content)
            if (!dict.ContainsKey(locInfo.DefaultValue))
                dict.Add(locInfo.DefaultValue, locInfo.Value);
        return dict;
    }
}
