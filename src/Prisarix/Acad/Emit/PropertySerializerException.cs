/*
 * Exception carrying a fixed message looked up in the Acad localization dictionary.
 */
using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;
using System;

namespace Prisarix.Acad.Emit;

public class PropertySerializerException : Exception
{
    public PropertySerializerException() : 
        base(CadToolwareLocalizationDictionary.СвойствоНедоступноНаЧтение_запись.GetLocalizedString())
    {}
}
