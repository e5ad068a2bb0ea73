/*
 * Report object behind a studio document: SetDocument stores the document and replaces a text
 * equal to the doc type's file name without extension with the doc type's text. IsDirty is true
 * when any child document's object reports dirty.
 */
using System.IO;
using System.Linq;
using Prisarix.Studio;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;

namespace Prisarix.SCS.Reports.SchemaReport
{
	public sealed class ScsSchemaReport : ISetDocument, BrineRiaDirty
	{
		public override string ToString()
		{
			return string.Empty;
		}

		#region ISetDocument Members

        public void SetDocument(IDocument document)
        {
            Document = document;
            if (Document.Text == Path.GetFileNameWithoutExtension(Document.DocType.FileName))
                Document.Text = Document.DocType.Text;
        }

        /// <summary>
        /// Null before SetDocument runs; IsDirty throws until then.
        /// </summary>
        public IDocument? Document { get; private set; }

		#endregion

		#region BrineRiaDirty Members
		public bool IsDirty
		{
			get
			{
				return Document.Children.OfType<IDocument>().Any(d => d.Object != null
						&& d.Object is BrineRiaDirty
						&& ((BrineRiaDirty)d.Object).IsDirty);
			}
		}
		#endregion

	}
}
