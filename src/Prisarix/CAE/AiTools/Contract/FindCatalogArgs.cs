namespace Prisarix.CAE.AiTools.Contract;
/// <summary>
/// The arguments of find_catalog: the catalog table, the words the part positions hold and the
/// manufacturer (both optional), and the largest number answered.
/// </summary>
public sealed record FindCatalogArgs(string Table, string? Text = null, string? Manufacturer = null, int Count = 20);
