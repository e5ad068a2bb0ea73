/*
 * UI side of a document; unlike IRevitDocument.ActiveView, the active view here is settable.
 */
namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitUIDocument
    {
        IRevitView ActiveView { get; set; }
        IRevitUIView ActiveUIView { get; }
        void PostRequestForElementTypePlacement(IRevitElementType elementType);
        IRevitDocument Document { get; }
    }
}
