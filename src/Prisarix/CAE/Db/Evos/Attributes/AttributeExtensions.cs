using System;
using System.Linq;
using System.Reflection;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Db.Evos.Attributes;

/// <summary>
/// <para type="description">Расширения аттрибутов</para>
/// </summary>
/// <seealso cref="AttributeExtensions"/>
public static class AttributeExtensions
{
    
    /// <summary>
    /// <para type="description">Метод для безопасного получения аттрибута с fallback стратегией</para>
    /// </summary>
    /// <param name="element">
    /// <para type="description">Элемент, у которого истется аттрибут</para>
    /// </param>
    /// <param name="inherit">
    /// <para type="description">применять ли аттрибуты поучаемые наследственным путем</para>
    /// </param>
    /// <param name="preference">
    /// <para type="description">
    /// Предикат для более точного поиска аттрибута. <br/>
    /// Если не удается найти подходящий аттрибут, то TAttribute будет равен первому, найденному аттрибуту
    /// </para>
    /// </param>
    /// <typeparam name="T">
    /// <para type="description">Тип аттрибута</para>
    /// </typeparam>
    /// <returns>
    /// <para type="description">Результат поиска аттрибута</para>
    /// </returns>
    /// <seealso cref="MemberInfo"/>
    public static T? GetAttributeSafe<T>(this MemberInfo element, bool inherit = true, Func<T, bool>? preference = null) where T : Attribute
    {
        // The result is turned into an array once, so the preference search and the fallback do
        // not run the attribute lookup twice.
        var attributes = element.GetCustomAttributes<T>(inherit).ToArray();

        if (preference != null)
        {
            // If no attribute satisfies the predicate, the first attribute found is returned, so
            // the predicate picks one but never rules all out.
            var preferred = attributes.FirstOrDefault(preference);

            if (preferred != null)
            {
                return preferred;
            }
        }

        // With no attributes at all this is null, not an exception.
        return attributes.FirstOrDefault();
    }
    
    /// <summary>
    /// <para type="description">Метод для безопасного получения локализованного текста по полю TAttribute</para>
    /// </summary>
    /// <param name="element">
    /// <para type="description">Элемент, у которого истется аттрибут</para>
    /// </param>
    /// <param name="textSelector">
    /// <para type="description">Функция, по который из TAttribute достается значения поля для локализации</para>
    /// </param>
    /// <typeparam name="TAttribute">
    /// <para type="description">Тип аттрибута</para>
    /// </typeparam>
    /// <returns>
    /// <para type="description">Если поле перечесляемого типа, то будет произведениа локализация по полю</para>
    /// <para type="description">
    /// Если поле другого типа, то fallback которое на .Tostring
    /// </para>
    /// </returns>
    /// <seealso cref="MemberInfo"/>
    public static string? GetLocalizedText<TAttribute>(this MemberInfo element, Func<TAttribute, object?> textSelector)
        where TAttribute : Attribute
    {
        // Uses the default lookup, which includes inherited attributes and has no preference, so
        // the first matching attribute is read.
        var attr = GetAttributeSafe<TAttribute>(element);

        if (attr == null)
        {
            return null;
        }

        // The selector may return null, for example for an unset field; this yields null rather
        // than an empty string.
        var value = textSelector(attr);

        if (value == null)
        {
            return null;
        }

        var valueType = value.GetType();

        // Only enums marked for localization go through the localization manager. Other enums and
        // all other values fall back to ToString, which for an enum gives the member name.
        if (valueType.IsEnum && valueType.GetCustomAttribute<LocalizationEnumAttribute>() != null)
        {
            return LocalizationManager.Localize(value);
        }

        return value.ToString();
    }
}
