namespace Prisarix.CAE
{
	/// <summary>
	/// Создатель документа "План"
	/// </summary>
	public class PlanCreator : DwgDocumentCreator
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		public PlanCreator()
			: base(typeof(Plan)) { }
	}
}
