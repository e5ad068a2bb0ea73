using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.NativeComponent;

/// <summary>
/// Native component that talks to the host command line; SendStringToExecute takes a WCHAR string
/// while the other calls use CWCHAR, so their string marshalling differs. Returned strings such as
/// the version are plain text and must be parsed by the caller.
/// </summary>
[NativeComponent]
public interface IAcadCmdService : IWlAppModuleComponent
{
	/// <summary>
	/// Вставить строку в очередь выполнения командной строки
	/// </summary>
	ErrCode SendStringToExecute([MarshalAsPrisarixString(NativeStringType.WCHAR)] string cmdName);

	/// <summary>
	/// Выполняем корректное обращение к системной переменной
	/// </summary>
	/// <param name="variable">Имя системной переменной</param>
	/// <returns>значение</returns>
	void GetEnvironmentVariable([MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string variable, [MarshalAsPrisarixString(NativeStringType.CWCHAR)] out string environmentVariable);

	/// <summary>
	/// Досрочно завершает сессию
	/// </summary>
	void TerminateSession();

	/// <summary>
	/// Сообщить о том какую команду выполнил Acad
	/// </summary>
	/// <param name="cmd"> имя команды </param>
	ErrCode SetJustCalledCmd([MarshalAsPrisarixString(NativeStringType.CWCHAR), Ref] string cmd);

	/// <summary>
	/// Вернуть информацию о версии Acad
	/// </summary>
	/// <param name="version"> строка вида 13.0.3 </param>
	void GetAcadVersion([MarshalAsPrisarixString(NativeStringType.CWCHAR)] out string version);
}
