namespace Prisarix
{
  /// <summary>
  /// Property-grid categories shared by the applications' objects; constants of
  /// <see cref="PlatformLocalizationDictionary"/>, so that they can stand in attribute arguments
  /// and are localized like every other category.
  /// </summary>
  public static class PlatformPropertyCategories
  {
    /// <summary>
    /// The main properties of an object.
    /// </summary>
    public const PlatformLocalizationDictionary Main = PlatformLocalizationDictionary.Main;
  }
}
