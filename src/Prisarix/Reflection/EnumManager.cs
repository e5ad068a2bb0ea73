/*
 * Builds and caches, per enum type, a list of value/title pairs used to turn enum values into
 * display text and back. Titles come first from EnumAttribute pairs on the enum type, then from
 * EnumValueAttribute on individual fields, and are localized when the manager is first built.
 * Flags enums are rendered as titles joined by "; " and parsed back by OR-ing the matched values.
 * A separate cache of EnumConvertAttribute lists maps old values to their replacements.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using Prisarix.Platform.Localization;

namespace Prisarix.Reflection
{
  [PublicAPI]
  public sealed class EnumManager
  {
    /// <summary>
    /// Класс предназначен для хранениия описания элемента перечисления
    /// </summary>
    [PublicAPI]
    public class EnumItem
    {
      public EnumItem()
      {
        Title = string.Empty;
      }

      public EnumItem(Enum value, string title)
      {
        Value = value;
        Title = title;
      }

      public Enum Value { get; set; }
      public string Title { get; set; }
      /// <summary>
      /// Set only for items built from fields carrying EnumValueAttribute; items taken from
      /// EnumAttribute pairs leave it null, and GetAttribute reads through it.
      /// </summary>
      internal FieldInfo FieldInfo { get; set; }

      public object[] GetAttribute(Type attrType)
      {
        return FieldInfo.GetCustomAttributes(attrType, false);
      }

      public override string ToString()
      {
        return Title;
      }
    }

    /// <summary>
    /// One manager per enum type, created on first request and never removed by this class, so
    /// titles are localized only once, at build time.
    /// </summary>
    private static readonly Dictionary<Type, EnumManager> _managers = new Dictionary<Type, EnumManager>();

    /// <summary>
    /// Holds only types that carry EnumConvertAttribute; types without any are queried again on
    /// each call.
    /// </summary>
    private static readonly Dictionary<Type, List<EnumConvertAttribute>> _enumConverts =
      new Dictionary<Type, List<EnumConvertAttribute>>();

    private readonly List<EnumItem> _list = new List<EnumItem>();

    private EnumManager(Type enumType)
    {
      var attributes = (EnumAttribute[])enumType.GetCustomAttributes(typeof(EnumAttribute), true);
      if (attributes.Length != 0)
      {
        var subAttr = attributes[0];
        // Vals holds alternating value and title entries, so {A, "a", B, "b"} yields two items;
        // EnumAttribute's constructor enforces the even length.
        for (var i = 0; i < subAttr.Vals.Length; i += 2)
        {
          var enumVal = subAttr.Vals[i] as Enum;
          var title = LocalizationManager.Localize(subAttr.Vals[i + 1]);
          _list.Add(new EnumItem(enumVal, title));
        }
      }

      var fieldList = enumType.GetFields(BindingFlags.Static | BindingFlags.Public);

      foreach (var fieldInfo in fieldList)
      {
        var customAttributes = fieldInfo.GetCustomAttributes(typeof(EnumValueAttribute), false);
        if (customAttributes.Length == 0)
        {
          continue;
        }

        var enumValue = fieldInfo.GetValue(null);
        // A value already titled by EnumAttribute keeps that title, and the field's
        // EnumValueAttribute is ignored for it.
        if (GetEnumItem(enumValue) != null)
        {
          continue;
        }

        var attr = (EnumValueAttribute)customAttributes[0];
        Values.Add(new EnumItem((Enum)enumValue, attr.Title){FieldInfo = fieldInfo});
      }
    }

    /// <summary>
    /// Returns the cached manager, or builds and caches a new one; an enum with neither attribute
    /// kind yields an empty list.
    /// </summary>
    public static EnumManager GetEnumManager(Type enumType)
    {
      EnumManager retEnumManager;
      if (_managers.TryGetValue(enumType, out var enumManager))
      {
        retEnumManager = enumManager;
      }
      else
      {
        retEnumManager = new EnumManager(enumType);
        _managers.Add(enumType, retEnumManager);
      }
      return retEnumManager;
    }

    /// <summary>
    /// Проверяет, существует ли на данный тип Enum необходимые атрибуты для создания EnumManager
    /// </summary>
    /// <param name="type">Тип</param>
    public static bool IsExistManager(Type type)
    {
      Guard.ThrowIf.Argument.IsNull(type, nameof(type));
      if (_managers.ContainsKey(type))
      {
        return true;
      }

      // An enum titled only through EnumValueAttribute fields is reported false here unless its
      // manager is already cached; a true result also builds and caches the manager.
      var attributes = (EnumAttribute[])type.GetCustomAttributes(typeof(EnumAttribute), true);
      if (attributes.Length != 0)
      {
        GetEnumManager(type);
        return true;
      }

      return false;
    }

    /// <summary>
    /// Linear search using object.Equals, so obj must be a boxed value of the same enum type; an
    /// int with the same number does not match.
    /// </summary>
    public EnumItem GetEnumItem(object obj)
    {
      foreach (var enumItem in _list)
      {
        if (Equals(enumItem.Value, obj))
        {
          return enumItem;
        }
      }

      return null;
    }

    public List<EnumItem> Values => _list;

    /// <summary>
    /// По Enum получает его строкове значение
    /// </summary>
    /// <param name="type">Вид перечисления</param>
    /// <param name="val">Значение перечисления</param>
    /// <param name="returnEmptyString">Если ни одно значение не подошло, вернуть пустую строку</param>
    /// <returns></returns>
    public static string GetStringValue(Type type, object val, bool returnEmptyString)
    {
      if (!type.IsEnum)
      {
        return string.Empty;
      }
      // Non-flags enums return the first item whose value equals val; with no match, control falls
      // through to the returnEmptyString choice below.
      if (type.GetCustomAttributes(typeof(FlagsAttribute), true).Length == 0)
      {
        foreach (var enumItem in GetEnumManager(type).Values)
        {
          if (enumItem.Value.Equals(val))
          {
            return enumItem.Title;
          }
        }
      }
      else
      {
        var result = string.Empty;
        var currentEnum = (Enum)Enum.Parse(type, val.ToString());
        foreach (var enumItem in GetEnumManager(type).Values)
        {
          // Every item whose bits are all set in the value is listed, so Read|Write with Read=1
          // and Write=2 gives "Read; Write". An item whose value is zero matches any input, and
          // when nothing matches an empty string is returned regardless of returnEmptyString.
          if (currentEnum.HasFlag(enumItem.Value))
          {
            if (!string.IsNullOrEmpty(result))
            {
              result += "; ";
            }
            result += enumItem.Title;
          }
        }
        return result;
      }
      if (returnEmptyString)
      {
        return string.Empty;
      }
      return val.ToString();
    }

    /// <summary>
    /// По Enum получает его строкове значение
    /// </summary>
    /// <param name="type">Вид перечисления</param>
    /// <param name="val">Значение перечисления</param>
    /// <returns></returns>
    public static string GetStringValue(Type type, object val)
    {
      return GetStringValue(type, val, true);
    }

    /// <summary>
    /// По Enum получает его строкове значение
    /// </summary>
    /// <typeparam name="T">Вид перечисления</typeparam>
    /// <param name="val">Значение перечисления</param>
    /// <returns></returns>
    public static string GetStringValue<T>(T val)
    {
      return GetStringValue(typeof(T), val);
    }

    /// <summary>
    /// По строковому представлению Enum получаем его значение
    /// </summary>
    /// <param name="type">Вид перечисления</param>
    /// <param name="val">Значение перечисления</param>
    /// <returns></returns>
    public static Enum GetValueForString(Type type, string val)
    {
      if (!type.IsEnum)
      {
        return null;
      }
      if (type.GetCustomAttributes(typeof(FlagsAttribute), true).Length == 0)
      {
        foreach (var enumItem in GetEnumManager(type).Values)
        {
          if (enumItem.Title == val)
          {
            return enumItem.Value;
          }
        }
      }
      else
      {
        // -1 marks that no title has matched yet. For "Read; Write" with values 1 and 2, vals
        // becomes 1 and then 1|2 = 3, which Enum.Parse turns back into the flags value; with no
        // match, null is returned.
        long vals = -1;
        var arrData = val.Split(';');
        var enumList = GetEnumManager(type).Values;
        foreach (var s in arrData)
        {
          var trimValue = s.Trim();
          var enumItem = enumList.FirstOrDefault(value => trimValue == value.Title);
          if (enumItem != null)
          {
            if (vals < 0)
            {
              vals = Convert.ToInt64(enumItem.Value);
            }
            else
            {
              vals |= Convert.ToInt64(enumItem.Value);
            }
          }
        }
        if (vals != -1)
        {
          return (Enum)Enum.Parse(type, vals.ToString(CultureInfo.InvariantCulture));
        }
      }
      return null;
    }

    public static bool NeedConvertEnumValue(Type type)
    {
      return TryGetEnumConverters(type, out _);
    }

    /// <summary>
    /// Returns the NewValue of the first converter whose OldValue equals oldValue, or oldValue
    /// unchanged when the type has no converters or none matches.
    /// </summary>
    public static Enum GetEnumNewValue(Type type, Enum oldValue)
    {
      if (TryGetEnumConverters(type, out var attrs) && attrs != null)
      {
        foreach (var enumConvertAttribute in attrs)
        {
          if (enumConvertAttribute.OldValue.Equals(oldValue))
          {
            return enumConvertAttribute.NewValue;
          }
        }
      }
      return oldValue;
    }

    /// <summary>
    /// A cache hit returns the stored list. On a miss with no attributes, attributes is left null
    /// and false is returned; otherwise the found attributes are copied into a new list, cached and
    /// returned.
    /// </summary>
    public static bool TryGetEnumConverters(Type type, out List<EnumConvertAttribute> attributes)
    {
      if (_enumConverts.TryGetValue(type, out attributes))
      {
        return true;
      }
      var attrs = (EnumConvertAttribute[])type.GetCustomAttributes(typeof(EnumConvertAttribute), true);
      if (attrs.Length == 0)
      {
        return false;
      }
      attributes = [];
      attributes.AddRange(attrs);
      _enumConverts.Add(type, attributes);
      return true;
    }

    /// <summary>
    /// Lists every OldValue declared for the type, in the order GetCustomAttributes returns them,
    /// or an empty list; duplicates are kept.
    /// </summary>
    public static List<Enum> GetEnumOldValues(Type type)
    {
      var result = new List<Enum>();
      if (TryGetEnumConverters(type, out var attrs) && attrs != null)
      {
        foreach (var enumConvertAttribute in attrs)
        {
          result.Add(enumConvertAttribute.OldValue);
        }
      }
      return result;
    }
  }
}
