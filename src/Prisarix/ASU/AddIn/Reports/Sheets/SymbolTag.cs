/*
 * Immutable record holding a symbol key, its home point and a map of named numbers.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

public sealed record SymbolTag(string Key,
                               Point3d Home,
                               ConstantDictionary<string, int> Numbers);
