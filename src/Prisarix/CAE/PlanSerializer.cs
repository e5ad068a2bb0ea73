namespace Prisarix.CAE
{
	/// <summary>
	/// Сериализатор документа "План"
	/// </summary>
	public class PlanSerializer : DwgDocumentSerializer
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		public PlanSerializer()
			: base(typeof(Plan)) { }
	}
}
