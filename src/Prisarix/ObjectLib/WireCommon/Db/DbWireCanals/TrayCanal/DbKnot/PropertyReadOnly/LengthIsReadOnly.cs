/*
 * Makes the stand length read-only or editable depending on the owning kit's StandType and
 * LevelType.
 */
using Prisarix.Kit.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot.PropertyReadOnly
{
    public class PropertyReadOnly
    {
        /// <summary>
        /// Однооболосное свойство длины лоткового каната
        /// </summary>
        public sealed class LengthIsReadOnly : IReadOnlyPropertyProvider
        {
            /// <summary>
            /// Поле <see cref="Stand"/>.
            /// </summary>
            private readonly IDbGcKnotStand _stand;

            /// <summary>
            /// Конструктор класса <see cref="LengthIsReadOnly"/>.
            /// </summary>
            /// <param name="stand">Стойка</param>
            public LengthIsReadOnly(IDbGcKnotStand stand)
            {
                _stand = stand;
            }

            /// <summary>
            /// Только чтение 
            /// </summary>
            public bool ReadOnly
            {
                get
                {
                    // POST and SUPPORT stands always lock the length. With no stand, the length is
                    // locked for level types NO, CONSOLE and CRAMP, and editable for any other
                    // level type, such as CROSSBAR. Any other stand type, such as STUD or PROFILE,
                    // leaves the length editable.
                    switch (_stand.DbScsGutterUtilitySet.StandType)
                    {
                        case DbGcKnotStandType.POST:
                        case DbGcKnotStandType.SUPPORT:
                            return true;

                        case DbGcKnotStandType.NO:
                            switch (_stand.DbScsGutterUtilitySet.LevelType)
                            {
                                case DbGcKnotLevelType.NO:
                                case DbGcKnotLevelType.CONSOLE:
                                case DbGcKnotLevelType.CRAMP:
                                    return true;
                            }
                            // With no stand and an unlisted level type, control falls through to
                            // return false.
                            break;
                    } 
                    return false;
                }
            }
        }
    }
}
