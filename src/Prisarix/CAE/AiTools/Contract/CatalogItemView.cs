/*
 * A catalog match: a reference string plus designation, naming and manufacturer text.
 */
namespace Prisarix.CAE.AiTools.Contract;

public sealed record CatalogItemView(string Ref, string Designation, string Naming, string Manufacturer);
