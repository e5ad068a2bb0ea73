/*
 * Groups a project's name, folder and product strings with immutable arrays of its DocumentView
 * and BaseView entries.
 */
using System.Collections.Immutable;

namespace Prisarix.CAE.AiTools.Contract
{
    public sealed record ProjectView(string Name,
                                     string Folder,
                                     string Product,
                                     ImmutableArray<DocumentView> Documents,
                                     ImmutableArray<BaseView> Bases);
}
