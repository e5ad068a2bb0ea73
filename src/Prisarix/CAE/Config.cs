/*
 * Holds one document's configuration values (template file, label, numbers, title, page text) as
 * string properties. The ColumnInfo names let it be stored as a table row. Copy gives an
 * independent copy, since every property is a string.
 */
using Prisarix.Reflection;

namespace Prisarix.CAE
{
    public class Config
    {
        // шаблон
        [ColumnInfo(Name = "TemplateFile")]
        public string TemplateFile { get; set; }
        // обозначение документа
        [ColumnInfo(Name = "DocumentLabel")]
        public string DocumentLabel { get; set; }
        // номер экземпляра документа
        [ColumnInfo(Name = "DocumentNumber")]
        public string DocumentNumber { get; set; }
        // номер листа документа
        [ColumnInfo(Name = "PageNumber")]
        public string PageNumber { get; set; }
        // листов
        [ColumnInfo(Name = "SheetNumber")]
        public string SheetNumber { get; set; }
        // наименование документа
        [ColumnInfo(Name = "DocumentTitle")]
        public string DocumentTitle { get; set; }
        // текст строки документа
        [ColumnInfo(Name = "DocumentPageText")]
        public string DocumentPageText { get; set; }

        public override string ToString()
        {
            // The label alone can repeat across instances, so the identity-based hash code
            // (GetHashCode is not overridden) is appended to tell them apart.
            return this.DocumentLabel + " (HashCode: " + this.GetHashCode() + ")";
        }

        public Config Copy()
        {
            return this.MemberwiseClone() as Config;
        }
    }
}
