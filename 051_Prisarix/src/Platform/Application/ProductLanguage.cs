namespace Prisarix.Platform.Application;

public enum ProductLanguage
{
	/// <summary>
	/// Russian is the zero value, so default(ProductLanguage) means Russian.
	/// </summary>
	Russian,
	English
}
