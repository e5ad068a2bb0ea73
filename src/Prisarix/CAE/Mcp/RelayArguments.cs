using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.CAE.Mcp;

/// <summary>Разбор параметров запуска реле.</summary>
public static class RelayArguments
{
    /// <summary>Название оболочки из аргументов запуска.</summary>
    /// <remarks>Название оболочки — аргумент после <c>--product</c> из латинских букв и цифр; без него
    /// или при других символах возвращается <c>null</c>.</remarks>
    /// <param name="args">Аргументы командной строки.</param>
    public static string? ProductOf(ImmutableArray<string> args)
    {
        // Only the first --product counts; a later one is ignored.
        var index = args.IndexOf("--product");

        // A --product with nothing after it counts as absent.
        if (index < 0 || index + 1 >= args.Length)
        {
            return null;
        }

        // Letters and digits only, so the name can go safely into file, pipe and event names; an
        // empty one yields null.
        var product = args[index + 1];
        return product.Length > 0
            && product.All(char.IsAsciiLetterOrDigit)
                ? product
                : null;
    }
}
