using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Ui;
using Prisarix.CAE.Http.Interfaces;
using Prisarix.Common.Extensions;
using Prisarix.Platform.Localization;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.Utils;
using CE = Prisarix.CAE.Evos.Ui.GalmeriaEvosToolsLocalizationDictionary;

namespace Prisarix.CAE.Evos.Services;


    /// <summary>
    /// Реализация <see cref="IHttpEvosServerLauncher"/>, обеспечивающая автоматический запуск
    /// серверного процесса <c>Evos.Cds.Server.Http.exe</c> при его отсутствии.
    /// </summary>
    /// <remarks>
    /// Процесс ищется в поддиректории <c>Evos</c> рядом с текущей сборкой. Если сервер уже запущен
    /// и отвечает на пинги — метод завершается мгновенно. В противном случае происходит запуск
    /// с перенаправлением потоков вывода и ожидание готовности сервера (до 50 секунд).
    /// Предварительно все существующие процессы с таким именем убиваются, чтобы исключить конфликты.
    /// </remarks>
    [Component(Singletone = false)]
public sealed class HttpEvosServerLauncher(IHttpEvosApiClient apiClient) : IHttpEvosServerLauncher
{
    private const string EvosSolutionName = "Evos";
    private const string EvosHttpServerProjectName = "Evos.Cds.Server.Http";
    private const int StartupTimeoutSeconds = 50;

    private readonly IHttpEvosApiClient _apiClient = apiClient.VerifyArgumentIsNotNull(nameof(apiClient));

    /// <summary>
    /// Асинхронно гарантирует, что серверный процесс запущен и готов к приёму запросов.
    /// </summary>
    /// <param name="cancellationToken">Токен отмены для прерывания запуска.</param>
    /// <returns>Задача, завершающаяся после успешного старта или выбрасывающая исключение.</returns>
    /// <exception cref="System.IO.FileNotFoundException">Исполняемый файл сервера не найден по ожидаемому пути.</exception>
    /// <exception cref="System.InvalidOperationException">Не удалось получить дескриптор запущенного процесса.</exception>
    /// <exception cref="System.TimeoutException">Сервер не ответил в течение <see cref="StartupTimeoutSeconds"/> секунд.</exception>
    public async Task EnsureServerStarted(CancellationToken cancellationToken)
    {
        // A server that already answers pings is reused as is, so nothing is killed or restarted
        // when the exchange server is healthy.
        if (await _apiClient.Ping(cancellationToken))
        {
            return;
        }

        // Stale processes with the server name are killed before starting a new one, so a hung
        // instance that does not answer pings cannot block the new process.
        KillExistingServerProcessesIfAny();
        var serverPath = ResolveServerPath();

        if (!File.Exists(serverPath))
        {
            throw new FileNotFoundException(ErrorMessage($"{LocalizationManagerExtension.GetLocalizedString<CE>(CE.ИсполняемыйФайлСодСервераНеНайденПоПути)}: {serverPath}"));
        }

        // The monitor owns the process handle; disposing it here releases only the handle, and the
        // started server keeps running after this method returns.
        using var processMonitor = StartServerProcess(serverPath);

        // Returns false only when the linked token expires; a process that exits early throws
        // instead, with the captured crash details.
        if (!await WaitForServerStartup(processMonitor, cancellationToken))
        {
            throw new TimeoutException(ErrorMessage($"{LocalizationManagerExtension.GetLocalizedString<CE>(CE.ПревышеноВремяОжидания)} {StartupTimeoutSeconds} {LocalizationManagerExtension.GetLocalizedString<CE>(CE.Секунд)}."));
        }
    }

    /// <summary>
    /// Завершает все процессы с именем серверного приложения, если они есть.
    /// </summary>
    private void KillExistingServerProcessesIfAny()
    {
        Process[] serverProcesses = Process.GetProcessesByName(EvosHttpServerProjectName);

        foreach (Process process in serverProcesses)
        {
            try
            {
                process.Kill();
                // Waits at most 3000 ms per process; a process still alive after that is left
                // behind and the loop moves on.
                process.WaitForExit(3000);
            }
            catch
            {
                // Процесс мог уже завершиться, игнорируем ошибки
            }
            finally
            {
                // Disposed in finally so every handle returned by GetProcessesByName is released,
                // even when Kill throws for a process that has already exited.
                process.Dispose();
            }
        }
    }

    /// <summary>
    /// Запускает серверный процесс с перенаправлением стандартного вывода и ошибок.
    /// </summary>
    /// <param name="serverPath">Полный путь к исполняемому файлу сервера.</param>
    /// <returns>Объект мониторинга процесса.</returns>
    /// <exception cref="InvalidOperationException">Процесс не удалось создать (Process.Start вернул null).</exception>
    private MonitoredProcess StartServerProcess(string serverPath)
    {
        var parentPid = Environment.ProcessId;
        // The launching process id is passed on the command line, so the server knows which
        // process started it.
        var arguments = $"--ParentProcessId {parentPid}";

        var startInfo = new ProcessStartInfo
        {
            FileName = serverPath,
            Arguments = arguments,
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            StandardOutputEncoding = Encoding.UTF8,
            StandardErrorEncoding = Encoding.UTF8,
            CreateNoWindow = true,
            WorkingDirectory = Path.GetDirectoryName(serverPath) ?? string.Empty
        };

        Process? process = Process.Start(startInfo);

        if (process is null)
        {
            throw new InvalidOperationException(ErrorMessage(LocalizationManagerExtension.GetLocalizedString<CE>(CE.ПроцессНеНайден)));
        }

        var monitor = new MonitoredProcess(process);

        return monitor;
    }

    /// <summary>
    /// Ожидает готовности сервера, опрашивая endpoint пинга и следя за статусом процесса.
    /// </summary>
    /// <param name="processMonitor">Мониторинг процесса сервера.</param>
    /// <param name="cancellationToken">Токен отмены запуска.</param>
    /// <returns><c>true</c> если сервер готов, <c>false</c> если истёк таймаут.</returns>
    private async Task<bool> WaitForServerStartup(MonitoredProcess processMonitor, CancellationToken cancellationToken)
    {
        // Linked source: it ends either on the caller's cancellation or after
        // StartupTimeoutSeconds, and both cases return false rather than throw.
        using var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        cts.CancelAfter(TimeSpan.FromSeconds(StartupTimeoutSeconds));

        while (!cts.IsCancellationRequested)
        {
            // The exit check comes before each ping, so a crashed server is reported at once
            // instead of being polled until the full 50 second timeout.
            if (processMonitor.HasExited)
            {
                //Даем завершиться асинхроным обработчкам вывода
                processMonitor.WaitForExit(500);
                string details = LocalizationManagerExtension.GetLocalizedString<CE>(CE.ПроцессНеожиданноЗавершился) + $"\n\n{processMonitor.GetCrashDetails()}";
                throw new InvalidOperationException(ErrorMessage(details));
            }

            try
            {
                // Ping uses the linked token, so a ping in flight is aborted when the timeout
                // expires.
                if (await _apiClient.Ping(cts.Token))
                {
                    return true;
                }
            }
            catch
            {
                // Сервер ещё не поднялся, продолжаем опрос
            }

            try
            {
                // Polls every 500 ms, which gives at most about 100 attempts within the 50 second
                // window.
                await Task.Delay(500, cts.Token);
            }
            catch (OperationCanceledException)
            {
                // Cancellation during the delay ends the loop normally and produces the timeout
                // result rather than an OperationCanceledException.
                break;
            }
        }

        return false;
    }

    /// <summary>
    /// Resolves the full path to the server executable based on the current application's location.
    /// </summary>
    /// <returns>An absolute path to <c>Evos.Cds.Server.Http.exe</c> located inside the <c>Evos</c> subdirectory.</returns>
    private string ResolveServerPath()
    {
        var currentDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        currentDir.VerifyVariableIsNotNull(nameof(currentDir));
        // The path is relative to the executing assembly, not the working directory; for example,
        // with the assembly in C:\App it is C:\App\Evos\Evos.Cds.Server.Http.exe.
        return Path.Combine(currentDir, EvosSolutionName, "Evos.Cds.Server.Http.exe");
    }

    /// <summary>
    /// Добавляет к сообщению общий префикс об ошибке запуска сервера.
    /// </summary>
    /// <param name="baseMessage">Текст ошибки.</param>
    /// <returns>Сообщение с префиксом.</returns>
    private string ErrorMessage(string baseMessage)
    {
        return $"{LocalizationManagerExtension.GetLocalizedString<CE>(CE.ОшибкаПриЗапускеСодСервера)}: {baseMessage}";
    }

    /// <summary>
    /// Оборачивает процесс и перехватывает вывод для диагностики падений сервера.
    /// </summary>
    private sealed class MonitoredProcess : IDisposable
    {
        private readonly Process _process;
        private readonly StringBuilder _output = new();
        private readonly StringBuilder _error = new();

        public MonitoredProcess(Process process)
        {
            _process = process;

            // The handlers run on thread pool threads; the text is read only after the process has
            // exited and WaitForExit has let the pending lines drain.
            _process.OutputDataReceived += (_, args) =>
            {
                if (args.Data is not null)
                {
                    _output.AppendLine(args.Data);
                }
            };

            _process.ErrorDataReceived += (_, args) =>
            {
                if (args.Data is not null)
                {
                    _error.AppendLine(args.Data);
                }
            };

            // Both streams have to be read asynchronously; if a redirected pipe is never read, a
            // verbose server can block once its buffer fills.
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
        }

        /// <summary>
        /// Возвращает <c>true</c>, если процесс уже завершился.
        /// </summary>
        public bool HasExited => _process.HasExited;

        /// <summary>
        /// Ожидает завершения процесса не дольше указанного времени.
        /// </summary>
        public void WaitForExit(int milliseconds) => _process.WaitForExit(milliseconds);

        /// <summary>
        /// Formats captured standard output and error streams into a human-readable crash report.
        /// </summary>
        /// <returns>String containing the exit code, captured output, and captured error messages.</returns>
        public string GetCrashDetails()
        {
            string output = _output.ToString().Trim();
            string error = _error.ToString().Trim();

            string details =
                $"{LocalizationManagerExtension.GetLocalizedString<CE>(CE.КодЗавершенияПроцесса)}:" +
                $" {_process.ExitCode}\n\n" +
                $"{LocalizationManagerExtension.GetLocalizedString<CE>(CE.Журнал)}:\n-------\n{output}\n\n" +
                $"{LocalizationManagerExtension.GetLocalizedString<CE>(CE.Ошибки)}:\n-------\n{error}";

            return details;
        }

        /// <summary>
        /// Releases the resources used by the <see cref="MonitoredProcess"/>.
        /// </summary>
        public void Dispose() => _process.Dispose();
    }
}
