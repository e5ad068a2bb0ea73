using System.IO;
using System.Text.Json;

namespace Prisarix.ASU.AiBridge.Channel;

/// <summary>Чтение листа настроек <c>Settings.json</c> папки программы моста.</summary>
public static class BridgeSettingsFile
{
    /// <summary>Читает предел листа журнала обращений ИИ из <c>Settings.json</c>.</summary>
    /// <param name="json">Текст <c>Settings.json</c>.</param>
    /// <param name="source">Что показать о листе в объяснении отвергнутого; напр. имя файла.</param>
    /// <returns>Предел в мегабайтах; нет в листе — <see langword="null"/>, брать по умолчанию.</returns>
    /// <exception cref="InvalidDataException">Лист не JSON, не объект, или предел в нём неверен.</exception>
    public static int? JournalMaxMegabytes(string json, string source)
    {
        Guard.ThrowIf.Argument.IsNull(json);
        Guard.ThrowIf.Argument.IsNull(source);

        using JsonDocument document = Parse(json, source);
        JsonElement root = document.RootElement;
        if (root.ValueKind != JsonValueKind.Object)
        {
            throw new InvalidDataException($"{source} holds no JSON object");
        }
        if (!root.TryGetProperty("journal", out JsonElement journal))
        {
            return null;
        }
        if (journal.ValueKind != JsonValueKind.Object)
        {
            throw new InvalidDataException($"{source}: journal is not an object");
        }
        if (!journal.TryGetProperty("maxMegabytes", out JsonElement max))
        {
            return null;
        }
        // TryGetInt32 rejects fractions and values beyond int, so 1.5 or 3000000000 fail here
        // instead of being rounded. Zero and negatives are refused, so a present value always
        // gives a real limit.
        if (max.ValueKind != JsonValueKind.Number || !max.TryGetInt32(out int megabytes) || megabytes <= 0)
        {
            throw new InvalidDataException($"{source}: journal.maxMegabytes is not a positive whole number");
        }
        // The caller converts megabytes to bytes; 10 becomes 10 485 760 if counted as 1024 × 1024.
        return megabytes;
    }

    private static JsonDocument Parse(string json, string source)
    {
        try
        {
            // Comments and trailing commas are allowed because the file is edited by hand.
            return JsonDocument.Parse(json, Options);
        }
        catch (JsonException exception)
        {
            // Wrapped so callers catch only InvalidDataException for any bad file; the JSON
            // message keeps the position of the error.
            throw new InvalidDataException($"{source} is not JSON: {exception.Message}", exception);
        }
    }

    private static readonly JsonDocumentOptions Options = new()
    {
        CommentHandling = JsonCommentHandling.Skip,
        AllowTrailingCommas = true
    };
}
