/*
 * Supplies a maximum journal length as a long value.
 */
namespace Prisarix.CAE.AiBridge.Channel;

public interface IBridgeSettings
{
    long JournalMaxLength { get; }
}
