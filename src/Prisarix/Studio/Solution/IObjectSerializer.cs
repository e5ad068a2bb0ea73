namespace Prisarix.Studio.Solution
{
	/// <summary>
	/// Описывает средство для сериализации объекта перед добавлением
	/// в изменения в workspace.
	/// </summary>
	public interface IObjectSerializer
	{
		/// <summary>
		/// Сериализует объкт в файл.
		/// </summary>
		/// <param name="file_name">Имя файла.</param>
		/// <param name="obj">Сериализуемый объект.</param>
		void Serialize(string file_name, object obj);

		/// <summary>
		/// Десериализация объекта.
		/// </summary>
		/// <param name="file_name">Имя файла.</param>
		/// <returns>Объект, полученный в результате десериализации</returns>
		object Deserialize(string file_name);
	}
}
