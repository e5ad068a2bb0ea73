using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot.PropertyVisible
{
    public partial class PropertyVisible
    {
        /// <summary>
        /// Свойство: видимость поля параметра связи с базой данных
        /// </summary>
        public sealed class IsDbGcKnotStandLinkToDbFieldsVisible : IFilterPropertyProvider
        {
            /// <summary>
            /// Поле <see cref="Stand"/>.
            /// </summary>
            private readonly IDbGcKnotStand _stand;

            /// <summary>
            /// Конструктор класса <see cref="IsDbGcKnotStandLinkToDbFieldsVisible"/>.
            /// </summary>
            /// <param name="stand">Стойки</param>
            public IsDbGcKnotStandLinkToDbFieldsVisible(IDbGcKnotStand stand)
            {
                Guard.ThrowIf.Argument.IsNull(stand, nameof(stand));
                _stand = stand;
            }
            
            /// <summary>
            /// Видимость
            /// </summary>
            public bool Visible
            {
                get
                {
                    return IsVisible();
                }
            }

            /// <summary>
            /// Видимость параметра
            /// </summary>
            /// <returns>Видимость</returns>
            private bool IsVisible()
            {
                // A stand whose kit is not a gutter node hides the link fields. Otherwise they are
                // visible for every stand type except NO.
                var dbGcKnot =_stand.Kit as IDbScsGutterUtilitySet;
                if (dbGcKnot == null)
                {
                    return false;
                }
                return !(dbGcKnot.StandType == DbGcKnotStandType.NO);
            }
        }
    }
}
