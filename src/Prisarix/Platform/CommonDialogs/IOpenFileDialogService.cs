namespace Prisarix.Platform.CommonDialogs;

/// <summary>
/// Сервис открытия окна выбора файла для открытия
/// </summary>
public interface IOpenFileDialogService
{
	/// <summary>
	/// Получает путь к файлу выбранному пользователем, полученный пользователь не может быть null
	/// </summary>
	/// <param name="filter">Фильтр допустимых файлов</param>
	string SelectSingleFile(string filter);
}
