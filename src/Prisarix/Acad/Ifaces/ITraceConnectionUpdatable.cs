namespace Prisarix.Acad.Ifaces
{
	/// <summary>Объект, поддерживающий обновление подключения трассы.</summary>
	public interface ITraceConnectionUpdatable
	{
		/// <summary>Добавление или обновление соединения трассы с объектом</summary>
		void UpdateConnection(IAcadTrace trace, GlobalId nodeId);

		/// <summary>
		/// Обновление соединения по индексу точки подключения - cpInd.
		/// </summary>
		void UpdateConnection(int cpInd);
	}
}
