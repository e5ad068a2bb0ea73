namespace Prisarix.Platform.Licensing.Terms;

/// <summary>
/// Бинарный сериализатор
/// </summary>
public interface IBinarySerializer
{
	/// <summary>
	/// Сериализоуем указанный объект в строку
	/// </summary>
	/// <typeparam name="T">тип объекта</typeparam>
	/// <param name="obj">сериализуемый объект</param>
	string SerializeToString<T>(T obj) where T : class;

	/// <summary>
	/// Сериализует указанный объект в массив байт
	/// </summary>
	/// <typeparam name="T">тип объекта</typeparam>
	/// <param name="obj">сериализуемы объект</param>
	byte[] Serialize<T>(T obj) where T : class;

	/// <summary>
	/// Десериализует массив байт в объект
	/// </summary>
	/// <typeparam name="T">тип объекта</typeparam>
	/// <param name="value">массив байт</param>
	T Deserialize<T>(byte[] value) where T : class;

	/// <summary>
	/// Десериализует объект из строки
	/// </summary>
	/// <typeparam name="T">тип объекта</typeparam>
	/// <param name="s">строка</param>
	T DeserializeFromString<T>(string s) where T : class;
}
