/*
 * Provides the double-keyed record and the abstract base shared by the T6_5_ tables. The base sets
 * interpolation once and makes ToString return the table name.
 */
using Prisarix.CAE.Model.TableService;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Reflection;

namespace Prisarix.SP130 {
    public class T6_5Record:ArgValRecord<double,double> {
        #region Properties
        [ColumnInfo(Name = "Установленная мощность рабочего освещения", Text = Sp130LocalizationDictionary.УстановленнаяМощностьРабочегоОсвещения, Width = 8, ColumnNumber = 1)]
        public double Arg {
            get => Argument;
            set => Argument = value;
        }
        [ColumnInfo(Name = "Кс", Text = Sp130LocalizationDictionary.Кс, Width = 8, ColumnNumber = 2)]
        public double Value {
            get=>ArgValue;
            set=>ArgValue=value;
        }
        #endregion
    }
    public abstract class T6_5Base: RangeDoubleTable<T6_5Record> {
        #region Constructors
        /// <summary>
        /// The base constructor runs before each derived constructor body. Subclasses therefore
        /// start with IsInterpolate already true and only need to set their captions and file
        /// names.
        /// </summary>
        protected T6_5Base() {
            IsInterpolate = true;
        }
        #endregion

        public override string ToString() => TableName;
    }
}
