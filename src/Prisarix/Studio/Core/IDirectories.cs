namespace Prisarix.Studio.Core;

/// <summary>
/// Директории с необходимыми данными
/// </summary>
public interface IDirectories
{
	/// <summary>
	/// Папка с файлами приставки
	/// </summary>
	string ProgramInstallation { get; }

	/// <summary>
	/// Возвращает абсолютный путь к локальному каталогу настроек
	/// </summary>
	string LocalUserSettings { get; }

	/// <summary>
	/// Перенос локальных настроек в соответствии с подстановочным знаком(приходит по имени файла - Name.xml)
	/// </summary>
	/// <param name="fileName"></param>
	void MoveLocalSettings(string fileName);

	/// <summary>
	/// Копирует файл с локальных настроек пользователя в другую папку
	/// </summary>
	/// <param name="destinationPath">Путь куда копируем</param>
	void CopyFileFromSettingsTo(string destinationPath);

	/// <summary>
	/// Создание локальной дерриктории с настройками, если она не существует
	/// </summary>
	void CreateLocalUserSettingsDirectory();
}
