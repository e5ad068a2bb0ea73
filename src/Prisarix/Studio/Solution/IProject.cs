/*
 * A persistent project contract combining its project type, its document collection and database
 * settings with last product and branch version values.
 */
using Prisarix.Studio.Tree;
using System.Collections.Generic;

namespace Prisarix.Studio.Solution
{
    public interface IProject : IItemObject, IPersistent
    {
        /// <summary>
        /// Возвращает тип проекта.
        /// </summary>
        IPrjType PrjType { get; }

        IDocuments Documents { get; }

        /// <summary>
        /// Returns the documents as a List of TDoc, which must be a reference type implementing
        /// IObjectItem.
        /// </summary>
        List<TDoc> TypedDocuments<TDoc>() where TDoc : class, IObjectItem;

        IDocument GetDocument(object document);

        string DataBasePath { get; set; }

        bool IsDefaultDataBase { get; set; }

        string LastProductVersion { get; set; }

        int LastBranchVersion { get; set; }
    }
}
