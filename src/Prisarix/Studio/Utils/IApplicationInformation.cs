namespace Prisarix.Studio.Utils;

/// <summary>
/// ProductVersion is the only settable member; the rest are get-only.
/// </summary>
public interface IApplicationInformation
{
	/// <summary>
	/// Имя приставки
	/// </summary>
	string ApplicationName { get; }


	/// <summary>
	/// Версия программы(без букв и разделителей!)
	/// </summary>
	string ProductVersion
	{
		get;
		set;
	}

	/// <summary>
	/// Номер ветки
	/// </summary>
	int BranchVersion { get; }

	/// <summary>
	/// Тип приложения
	/// </summary>
	ApplicationTypeEnum ApplicationType { get; }

	/// <summary>
	/// Файл активатор
	/// </summary>
	string EnablerFileName { get; }

	/// <summary>
	/// Короткая версия
	/// </summary>
	string ShortVersion { get; }

	string ProgramDataPath { get; }

	/// <summary>
	/// A string, not the CadPlatform enum, so turning it into a platform is up to the caller.
	/// </summary>
	string CadPlatform { get; }
}
