namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>Краткая строка каталога.</summary>
public sealed record CatalogItemView(
    string Ref,
    string Kind,
    string Type,
    string Name,
    string Naming,
    string Manufacturer,
    string Summary);
