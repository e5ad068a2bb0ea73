/*
 * Defines a database object type, derived from DbScsShell, that holds a static empty-object
 * reference and three layout fields: a row count, a module count per row and the profile type
 * name. Both counts are kept at zero or above in their getters and setters.
 */
using Prisarix.Data;
using Prisarix.Data.Forms.CustomControlServices;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards;
using Prisarix.Reflection;
using Prisarix.ObjectLib.SCS.Db.Localization;

namespace Prisarix.ObjectLib.SCS.Db.DbPhone
{
    [DataType(Name = "ScsPhoneCross", Text = ObjectLibScsLocalizationDictionary.РаспределительныеШкафы, Category = ObjectLibScsLocalizationDictionary.Устройства_Телефония, Icon = Images.connector)]
    public class DbScsBaseCross : DbScsShell
    {
        /// <summary>
        /// The reference is static, so each call replaces it for the whole type, and derived types
        /// that do not override this method also write to this property.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            DbScsBaseCross.EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// Null until SetEmptyObject has been called.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }

        #region CrossType

        private int _columnCount;

        [PropertyOrder(210), DataFieldPrimitive(Text = ObjectLibScsLocalizationDictionary.Кол_воРядов, Category = PlatformLocalizationDictionary.Общие)]
        public int ColumnCount
        {
            get
            {
                // Never negative, even if a negative count got into the field.
                return _columnCount <= 0 ? 0 : _columnCount;
            }
            set
            {
                // Negative values and zero are stored as 0.
                _columnCount = value > 0 ? value : 0;
            }
        }

        /// <summary>
        /// Clamped like ColumnCount: setting -3 stores 0, setting 12 keeps 12.
        /// </summary>
        private int _plintCountInColumn;
        [PropertyOrder(211), DataFieldPrimitive(Text = ObjectLibScsLocalizationDictionary.Кол_воМодулейВРяду, Category = PlatformLocalizationDictionary.Общие)]
        public int PlintCountInColumn
        {
            get
            {
                // Never negative, even if a negative count got into the field.
                return _plintCountInColumn <= 0 ? 0 : _plintCountInColumn;
            }
            set
            {
                // Negative values and zero are stored as 0.
                _plintCountInColumn = value > 0 ? value : 0;
            }
        }

        /// <summary>
        /// Starts empty rather than null, but the setter has no guard, so null can still be
        /// assigned.
        /// </summary>
        [PropertyOrder(212), DataFieldPrimitive(Text = ObjectLibScsLocalizationDictionary.ТипИспользуемогоПрофиля, Category = PlatformLocalizationDictionary.Общие)]
        public string UsingPlintType { get; set; } = string.Empty;

        #endregion
    }
}
