namespace Prisarix.Platform.Platform.ProductNameGetters
{
	/// <summary>
	/// Each CadPlatform member names its own implementation of this interface through
	/// CadPlatformProcessName.
	/// </summary>
	public interface IProductPrefixGetter
	{
		/// <summary>
		/// Возвращает префикс для указанного языка
		/// </summary>
		/// <param name="language">Язык</param>
		/// <returns>Префикс для указанного языка</returns>
		string GetProductPrefix(Application.ProductLanguage language);
	}
}
