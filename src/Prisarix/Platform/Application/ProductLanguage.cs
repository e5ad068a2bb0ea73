namespace Prisarix.Platform.Application;

public enum ProductLanguage
{
	/// <summary>
	/// Russian is the zero value, so default(ProductLanguage) means Russian.
	/// </summary>
	Russian,
	English,

	/// <summary>
	/// Russian under the short name the help commands use.
	/// </summary>
	RU = Russian,
	Ru = Russian
}
