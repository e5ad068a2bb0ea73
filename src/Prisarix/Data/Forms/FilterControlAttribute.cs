using System;

using Prisarix.Kit.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;

namespace Prisarix.Data.Forms;

[AttributeUsage(AttributeTargets.Class)]
public sealed class FilterControlAttribute : TypeRegistrarAttribute
{
    /// <summary>
    /// Init a new instance <see cref="FilterControlAttribute"/>
    /// </summary>
    /// <param name="objectType">Type db object</param>
    /// <exception cref="ArgumentException"></exception>
    public FilterControlAttribute(Type objectType)
    {
        // Only IDbObject types are accepted; anything else throws ArgumentException.
        // FilterControlManager matches with IsInstanceOfType, so objects of derived types match
        // too.
        Guard.ThrowIf.Argument.IsNull(objectType, nameof(objectType));

        if (!typeof(IDbObject).IsAssignableFrom(objectType))
        {
            throw new ArgumentException(string.Format(KitLocalizationDictionary.FilterControlInvalidType.GetLocalizedString<KitLocalizationDictionary>(), objectType, typeof(IDbObject)));
        }

        ObjectType = objectType;
    }

    /// <summary>
    /// Return type db object
    /// </summary>
    public Type ObjectType
    {
        get;
    }
}
