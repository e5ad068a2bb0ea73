/*
 * Immutable record describing a table by name, title, category and record count.
 */
namespace Prisarix.CAE.AiTools.Contract
{
    public sealed record TableView(string Name, string Title, string Category, int Records);
}
