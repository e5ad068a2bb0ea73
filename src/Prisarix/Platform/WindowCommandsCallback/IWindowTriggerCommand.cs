namespace Prisarix.Platform.WindowCommandsCallback;

/// <summary>
/// Определяет команду, предусловием запуска котрой является выбор элемента поставщиком
/// команд.
/// </summary>
public interface IWindowTriggerCommand
{
	/// <summary>
	/// Идентификатор имени команды. Определяется по требованиям и условиям разраластки логики.
	/// </summary>
	string IdName
	{
		// Get-only, so a command's identifier is fixed by its implementation; the summary says its
		// value follows the logic's requirements.
		get;
	}

	/// <summary>
	/// Текст команды, считывается при генерации списка отображаемых команд.
	/// </summary>
	string Text
	{
		get;
	}
}
