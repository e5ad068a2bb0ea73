using Prisarix.Acad;

namespace Prisarix.SCS
{
	///<summary>
	/// Интерфейс для группы портов
	///</summary>
	public interface IScsGroupPort
	{
		/// <summary>
		/// Тип соединения группового порта с основной оболочкой/скс линией
		/// </summary>
		ScsTrunkConnType ConnType { get; }

		/// <summary>
		/// Возвращает основную оболочку
		/// </summary>
		IAcadNode MainAcadNodeOwner { get; }
		
		/// <summary>
		/// Возвращает скс линию
		/// </summary>
		IAcadMasterSlaveObject Master { get; set; }
	}
}
