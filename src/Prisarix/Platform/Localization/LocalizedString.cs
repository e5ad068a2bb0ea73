using System;
using System.Windows.Markup;

namespace Prisarix.Platform.Localization;

/// <summary>
/// XAML markup extension that gives the localized text of one member of a localization dictionary
/// enum, named by the enum's type and the member's number: <c>{loc:LocalizedString {x:Type res:Dict}, 210}</c>.
/// </summary>
[MarkupExtensionReturnType(typeof(string))]
public sealed class LocalizedString : MarkupExtension
{
    public LocalizedString(Type dictionary, int key)
    {
        Dictionary = dictionary;
        Key = key;
    }

    /// <summary>The localization dictionary enum.</summary>
    public Type Dictionary { get; set; }

    /// <summary>The number of the dictionary's member.</summary>
    public int Key { get; set; }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        if (Dictionary == null || !Dictionary.IsEnum)
        {
            throw new InvalidOperationException("LocalizedString needs a localization dictionary enum type.");
        }

        return LocalizationManager.Localize(Enum.ToObject(Dictionary, Key));
    }
}
