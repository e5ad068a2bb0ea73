using System;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Text;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.Utils;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.AiBridge.Channel;

/// <summary>
/// Журнал обращений ИИ к мосту в папке открытого проекта: сначала <see cref="FileName"/>, на
/// первом обращении после <see cref="OldFileName"/> набежавшие <see cref="IBridgeSettings.JournalMaxLength"/>
/// байт.
/// </summary>
[Component]
public sealed class BridgeJournal : IBridgeJournal
{
    /// <summary>Имя текущего листа журнала обращений ИИ в папке проекта.</summary>
    public const string FileName = "ai-bridge.log";

    /// <summary>Имя журнала, в который <see cref="FileName"/> заменяет набежавший лист.</summary>
    public const string OldFileName = "ai-bridge.old.log";

    private readonly IBridgeSettings _settings;

    /// <summary>Инициализирует новый экземпляр.</summary>
    /// <param name="settings">Настройки моста.</param>
    public BridgeJournal(IBridgeSettings settings)
    {
        Guard.ThrowIf.Argument.IsNull(settings);
        _settings = settings;
    }

    /// <summary>Записывает обращение ИИ в листы журнала папки проекта.</summary>
    /// <param name="projectFolder">Папка проекта, откуда пришло обращение.</param>
    /// <param name="request">Обращение.</param>
    /// <param name="response">Ответ на него.</param>
    public void Write(string projectFolder, BridgeRequest request, BridgeResponse response)
    {
        Guard.ThrowIf.Argument.IsNull(projectFolder);
        Guard.ThrowIf.Argument.IsNull(request);
        Guard.ThrowIf.Argument.IsNull(response);

        // The limit is read on every call, so a changed setting applies to the next entry without
        // a restart.
        long limit = _settings.JournalMaxLength;
        string entry = BridgeJson.Serialize(new
        {
            when = DateTimeOffset.Now,
            id = request.Id,
            tool = request.Tool,
            args = request.Args,
            ok = response.Ok,
            result = response.Result,
            error = response.Error
        });

        string current = Path.Combine(projectFolder, FileName);
        // Rotation happens before appending, so an entry that pushes the sheet past the limit
        // stays in it; the next call moves it aside. With a limit of 100 and a 90-byte sheet, a
        // 30-byte entry leaves 120 bytes until then.
        Exception? failure = TryMoveAside(current, Path.Combine(projectFolder, OldFileName), limit);
        // UTF-8 without a byte-order mark, so appended entries never insert a BOM into the middle
        // of the file.
        File.AppendAllText(current, entry + Environment.NewLine, new UTF8Encoding(false));
        // A failed rotation is rethrown only after the entry is written, so the call is still
        // recorded; ExceptionDispatchInfo keeps the original stack trace.
        if (failure != null)
        {
            ExceptionDispatchInfo.Capture(failure).Throw();
        }
    }

    /// <summary>
    /// Заменяет набежавший лист журнала; объяснение, почему не вышло, возвращает — запись важнее
    /// села в текущий лист.
    /// </summary>
    private static Exception? TryMoveAside(string path, string oldPath, long maxLength)
    {
        try
        {
            // A sheet exactly at the limit is moved too. A limit of zero or less moves any
            // existing sheet on every call.
            if (File.Exists(path) && new FileInfo(path).Length >= maxLength)
            {
                // Overwrite drops the previous old sheet, so at most two sheets exist.
                File.Move(path, oldPath, overwrite: true);
            }
            return null;
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            return exception;
        }
    }
}
