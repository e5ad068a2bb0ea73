/*
 * Options for IRevitDocument.SaveAs, made by IRevitDocumentCreation.CreateSaveAsOptions.
 */
namespace Prisarix.RBim.RPlatform.General
{
    public interface ISaveAsOptions
    {
        bool OverwriteExistingFile { get; set; }
    }
}
