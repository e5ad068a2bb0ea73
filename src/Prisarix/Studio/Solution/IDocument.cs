/*
 * A persistent project item tied to its document type, its collection of views and an undo
 * context, with a root-document flag, a directory and a settable corrupted flag; OpenView returns
 * a view and UpdateViews acts on all of them.
 */
using System;
using Prisarix.Studio.Core;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Solution
{
	public interface IDocument : IItemObject, IPersistent
    {
        IViews Views { get; }

        /// <summary>
        /// Тип документа, данного вида.
        /// </summary>
        IDocumentType DocType { get; }

        bool IsRootDocument { get; }

        IUndoContext UndoContext { get; }

        IView OpenView();

        void UpdateViews();

        string Directory { get; }

        Boolean IsCorrupted { get; set; }
    }
}
