/*
 * Same wrapper as the opening-element object, but it takes a DbOpening and is marked for IFC
 * export under the opening kind.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.Localization;

namespace Prisarix.CAE.Db.DbDevice.Opening
{
    [IfcExportableObject(Text = CaeModelLocalizationDictionary.OpeningKind)]
    public sealed class OpeningModelObject : OpeningElementModelObjectBase
    {
        public OpeningModelObject(DbOpening db, string usage) : base(db, usage)
        {
        }
    }
}
