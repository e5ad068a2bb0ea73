using Prisarix.Data;
using Prisarix.Kit.Localization;

namespace Prisarix.AutoTest
{
	/// <summary>
	/// Результат теста
	/// </summary>
	public class WSProjectTestResult
	{
		/// <summary>
		/// Путь к файлу
		/// </summary>
		[DataFieldPrimitive(Text = KitLocalizationDictionary.ПутьКПапке, Main = true)]
		public string Path { get; set; }

		/// <summary>
		/// Результат операции
		/// </summary>
		[DataFieldPrimitive(Text = CAE.Localization.CaeProjectLocalizationDictionary.Результат, Main = true)]
		public ProjectTestResults Result { get; set; }
	}
}
