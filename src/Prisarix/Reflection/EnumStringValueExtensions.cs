using System;

namespace Prisarix.Reflection
{
  /// <summary>
  /// The text of an enumeration value as a call on the value itself.
  /// </summary>
  public static class EnumStringValueExtensions
  {
    /// <summary>
    /// The localized text that <see cref="EnumManager"/> gives the value (the text its
    /// enumeration's attribute pairs with it); an empty string when the attribute names none.
    /// </summary>
    public static string GetStringValue(this Enum value)
    {
      return EnumManager.GetStringValue(value.GetType(), value);
    }
  }
}
