using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot.PropertyVisible
{
    public partial class PropertyVisible
    {
        /// <summary>
        /// Видимость свойств материала в стойке
        /// </summary>
        public sealed class IsDbGcKnotStandMaterialTableAndLinkToDbIsVisible : IFilterPropertyProvider
        {
            /// <summary>
            /// Поле <see cref="Stand"/>.
            /// </summary>
            private readonly IDbGcKnotStand _stand;

            /// <summary>
            /// Конструктор класса <see cref="IsDbGcKnotStandMaterialTableAndLinkToDbIsVisible"/>.
            /// </summary>
            /// <param name="stand">Стойки</param>
            public IsDbGcKnotStandMaterialTableAndLinkToDbIsVisible(IDbGcKnotStand stand)
            {
                Guard.ThrowIf.Argument.IsNull(stand, nameof(stand));
                _stand = stand;
            }

            /// <summary>
            /// Видимость параметра.
            /// </summary>
            public bool Visible
            {
                get
                {
                    var isVisiblle = new IsDbGcKnotStandLinkToDbFieldsVisible(_stand);
                    // Shown only when the stand's link fields are visible, which needs a gutter
                    // node whose stand type is not NO, and when the stand uses a material table.
                    return isVisiblle.Visible && _stand.IsMaterialTable;
                }
            }
        }
    }
}
