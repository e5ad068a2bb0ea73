using System;
using System.ComponentModel;
using JetBrains.Annotations;
using Prisarix.Platform.Localization;

namespace Prisarix.Reflection
{
  [AttributeUsage(AttributeTargets.Enum)][Localizable(true)][PublicAPI]
  public class EnumAttribute : Attribute
  {
    /// <summary>
    /// Values are pairs of enum value and title, so the count must be even; an odd count throws a
    /// localized exception.
    /// </summary>
    public EnumAttribute(params object[] values)
    {
      if ((values.Length & 1) != 0)
      {
        throw new Exception(LocalizationManagerExtension.GetLocalizedString<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.РазмерМассиваДолженБытьЧетнымЧислом));
      }
      Vals = values;
    }

    public object[] Vals { get; }
  }

  [AttributeUsage(AttributeTargets.Enum, AllowMultiple = true)][PublicAPI]
  public class EnumConvertAttribute : Attribute
  {
    /// <summary>
    /// Both arguments are cast to Enum, so passing a non-enum throws InvalidCastException when the
    /// attribute is read through reflection.
    /// </summary>
    public EnumConvertAttribute(object oldValue, object newValue)
    {
      OldValue = (Enum)oldValue;
      NewValue = (Enum)newValue;
    }

    public Enum OldValue { get; set; }
    public Enum NewValue { get; set; }
  }

  /// <summary>
  /// Значения Enum участвующий в локализации
  ///  т.к. любое значение Enum имеет тип int, то на каждое значение Enum, которое нужно локализовать
  ///  добавлять EnumValusAttribute с типом string.
  ///  Значение атрибута int однозначно будет относится к текущему значению enum. В качестве вспомогательного метода
  ///  можно использывать метод.
  /// public static string GetDescription&lt;T&gt;(this T enumerationValue) where T : struct
  ///</summary>
  [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
  [Localizable(true)][PublicAPI]
  public class EnumValueAttribute : Attribute
  {
    /// <summary>
    /// The title is localized once, when reflection constructs the attribute, so it follows the
    /// culture current at that moment.
    /// </summary>
    public EnumValueAttribute(object title)
    {
      Title = LocalizationManager.Localize(title);
    }

    public string Title { get; set; }
  }
}
