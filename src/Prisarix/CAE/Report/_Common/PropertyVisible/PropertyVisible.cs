/*
 * Holds three IFilterPropertyProvider implementations. Each wraps a report document and recomputes
 * its Visible flag from that document's current state on every read.
 */
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.Report._Common.PropertyVisible;

public class PropertyVisible
{
    public sealed class ReportDocumentIsNotRootOfDocument : IFilterPropertyProvider
    {
        private readonly IReportDocument _document;

        public ReportDocumentIsNotRootOfDocument(IReportDocument document)
        {
            Guard.ThrowIf.Argument.IsNull(document);
            _document = document;
        }

        /// <summary>
        /// True only when the document's Document is an IItem whose Parent is an IDocument whose
        /// Object is a report document; a null or type mismatch anywhere along this chain gives
        /// false.
        /// </summary>
        public bool Visible => ((_document.Document as IItem)?.Parent as IDocument)?.Object is IReportDocument;
    }

    public sealed class ReportDocumentIsNotRoot : IFilterPropertyProvider
    {
        private readonly IReportDocument _document;

        public ReportDocumentIsNotRoot(IReportDocument document)
        {
            Guard.ThrowIf.Argument.IsNull(document);
            _document = document;
        }

        /// <summary>
        /// Recomputed on each read, so the result follows later changes to IsRootDocument.
        /// </summary>
        public bool Visible => !_document.IsRootDocument;
    }

    public sealed class ReportDocumentStampDataIsVisible : IFilterPropertyProvider
    {
        private readonly IReportDocument _document;

        public ReportDocumentStampDataIsVisible(IReportDocument document)
        {
            Guard.ThrowIf.Argument.IsNull(document);
            _document = document;
        }

        public bool Visible => _document.IsStampDataVisible;
    }
}
