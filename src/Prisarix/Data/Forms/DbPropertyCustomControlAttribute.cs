using System;

using Prisarix.Kit.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;

namespace Prisarix.Data.Forms;

/// <summary>
/// The db property custom control attribute
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
public sealed class DbPropertyCustomControlAttribute : TypeRegistrarAttribute
{
    /// <summary>
    /// Return type db object
    /// </summary>
    public Type ObjectType { get; }

    /// <summary>
    /// Init a new instance <see cref="DbPropertyCustomControlAttribute"/>
    /// </summary>
    /// <param name="objectType">Tupe db object</param>
    /// <exception cref="ArgumentException"></exception>
    public DbPropertyCustomControlAttribute(Type objectType)
    {
        // Only types assignable to IDbObject are accepted; anything else throws ArgumentException
        // naming both types. The manager matches with IsInstanceOfType, so objects of derived
        // types match too.
        Guard.ThrowIf.Argument.IsNull(objectType, nameof(objectType));

        if (!typeof(IDbObject).IsAssignableFrom(objectType))
        {
            throw new ArgumentException(string.Format(PlatformLocalizationDictionary.TypeIsNotInheritedExceptionMessage.GetLocalizedString<PlatformLocalizationDictionary>(), objectType, typeof(IDbObject)));
        }

        ObjectType = objectType;
    }
}
