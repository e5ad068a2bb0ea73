namespace Prisarix.CAE.AiTools.Contract;

/// <summary>A table the tools can work with, and how many records it holds.</summary>
public sealed record TableView(
    string Name,
    string Title,
    string Category,
    int Records);
