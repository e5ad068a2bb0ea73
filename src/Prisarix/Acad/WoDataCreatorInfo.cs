
namespace Prisarix.Acad
{
	/// <summary>
	/// Информация для создания объекта данных
	/// </summary>
	public sealed class WoDataCreatorInfo
	{
		/// <summary>
		/// Тип объекта данных - перемычки
		/// </summary>
		public System.Type ConnType { get; set; }

		/// <summary>
		/// Тип данных ветви
		/// </summary>
		public int NodeDataId { get; set; } = -1;

		/// <summary>
		/// Параметры фиттингов
		/// </summary>
		public int FittDataId { get; set; } = -1;

		/// <summary>
		/// Параметры перемычки
		/// </summary>
		public int ConnDataId { get; set; } = -1;
	}
}
