/*
 * Wraps a DbOpeningElement with a usage string and marks it for IFC export under the
 * opening-element kind; all behaviour comes from the shared base class.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.Localization;

namespace Prisarix.CAE.Db.DbDevice.Opening
{
    [IfcExportableObject(Text = CaeModelLocalizationDictionary.OpeningElementKind)]
    public sealed class OpeningElementModelObject : OpeningElementModelObjectBase
    {
        public OpeningElementModelObject(DbOpeningElement db, string usage) : base(db, usage)
        {
        }
    }
}
