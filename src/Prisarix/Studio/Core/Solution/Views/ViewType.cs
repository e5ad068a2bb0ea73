/*
 * Describes a kind of view built from an attribute and a .NET type, and creates views of that kind
 * for documents.
 */
using System;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Solution;
using Prisarix.Reflection;
using ItemType = Prisarix.Studio.Solution.ItemType;
using IItemType = Prisarix.Studio.Solution.IItemType;
using IItemObject = Prisarix.Studio.Solution.IItemObject;

namespace Prisarix.Studio.Core.Solution.Views
{
    internal sealed class ViewType : ItemType, IViewType
    {
        public ViewType(ViewAttribute attribute, Type type)
            : base(attribute, type)
        { }

        IDocumentTypeCollection IViewType.DocTypes => DocTypes;

        public DocTypeList DocTypes { get; } = new DocTypeList(null);

        public IView CreateInstance(IDocument document)
        {
            // Object holds the view's type; it is built with its parameterless constructor, bound
            // to the document and added to the document's view list.
            IView view = Activator.CreateInstance(Object) as IView;
            view.Create(document);
            ((ViewList)document.Views).Add(view);
            return view;
        }

        /// <summary>
        /// Returns null; views of this type are made through CreateInstance.
        /// </summary>
        protected override IItemObject CreateItem(IItemType type)
        {
            return null;
        }
    }
}
