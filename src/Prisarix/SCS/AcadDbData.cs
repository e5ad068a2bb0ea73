/*
 * Gives database-backed drawing objects a record id, a specification flag and a count in the
 * specification. DbId is the value the base class receives through GetDbId, and Db casts the
 * base's DbRef to DbAcadDbData. DbIdType takes the runtime type of the empty reference that a
 * subclass returns from EmptyDbRef. AcadDbDataDbIdSelector passes that type on through SelectType,
 * and it is the selector named in the type converter on DbId.
 */
using Prisarix.Acad;
using Prisarix.CAE.Db.DbUnits;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Reflection;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Prisarix.SCS
{
        public class AcadDbData : AcadData, IDbSpecificationObject, IDbIdProvider
        {
            /// <summary>
            /// Hides the base Version constant, so code reading AcadDbData.Version gets 3 rather
            /// than the base value.
            /// </summary>
            public new const int Version = 3;

            [PropertyOrder(103)]
            [UgoProperty]
            [Property(Text = PlatformLocalizationDictionary.IsSpec, Category = PlatformLocalizationDictionary.General)]
            public bool IsSpec { get; set; } = true;

            [SpecField(Text = PlatformLocalizationDictionary.CountInSpec)]
            public double SpecCount { get; set; } = 1;

            [PropertyOrder(102)]
            [UgoProperty]
            [Property(Text = PlatformLocalizationDictionary.DbId, Category = PlatformLocalizationDictionary.General, HasResetMenuItem = true)]
            [PropPageButton(Text = PlatformLocalizationDictionary.DbId, Icon = Prisarix.Data.Images.DbEdit, HandlerType = typeof(Data.UI.DbIdEditorButtonHandler))]

            [RefreshProperties(RefreshProperties.All)]
            [Editor(typeof(Data.UI.DbIdEditor<Data.UI.DbIdEditorButtonHandler>), typeof(System.Drawing.Design.UITypeEditor))]
            [TypeConverter(typeof(Prisarix.Data.UI.DbIdConverterWithSelector<AcadDbDataDbIdSelector>))]
            public int DbId { set; get; } = -1;
            public AcadDbData(IAcadNet net) : base(net)
            {
            }

            public DbAcadDbData Db => DbRef as DbAcadDbData;

            public virtual List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
            {
                // Each call returns a fresh empty list, so a caller may add to it without
                // affecting later calls.
                return new List<IDbSpecificationObject>();
            }

            protected override int GetDbId() => DbId;


            /// <summary>
            /// Follows whatever EmptyDbRef a subclass overrides, so each subclass reports its own
            /// record type here.
            /// </summary>
            public Type DbIdType => EmptyDbRef().GetType();
            
        }

        public class AcadDbDataDbIdSelector : Data.UI.IObjectTypeSelector
        {
            private readonly AcadDbData _dbData;

            public AcadDbDataDbIdSelector(AcadDbData dbData)
            {
                _dbData = dbData;
            }

            public Type SelectType()
            {
                return _dbData.DbIdType;
            }
        }
}
