/*
 * Defines an integer-keyed record and an abstract interpolating base, T6_7Base, from which the
 * four tables in this file derive. The base constructor sets IsInterpolate before each subclass
 * constructor runs. Each subclass then sets its localized TableName and Description, an XML file
 * name built with nameof, and its SpTableEnum value.
 */
using Prisarix.CAE.Model.TableService;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using L = Prisarix.Platform.Localization.LocalizationManagerExtension;

namespace Prisarix.SP130 {

	/// <summary>
	/// Uses the same Кс localization key as T6_5Record but takes an int argument, which fits
	/// RangeIntDoubleTable.
	/// </summary>
	public class T6_7Record:ArgValRecord<int,double> {
		#region Properties
		[ColumnInfo(Name = "Число работающих электроприемников", Text = Sp130LocalizationDictionary.ЧислоРаботающихЭлектроприемников, Width = 8, ColumnNumber = 1)]
		public int Arg {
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
	/// <summary>
	/// It is abstract, so only the subclasses can be created, and unlike T6_5Base it does not
	/// override ToString.
	/// </summary>
	public abstract class T6_7Base: RangeIntDoubleTable<T6_7Record> {
		protected T6_7Base() {
			IsInterpolate = true;
		}
	}
	public class T6_7_8: T6_7Base {
		#region Constructors
		public T6_7_8() {
			// TableName is assigned before Description here; the two assignments are independent,
			// so their order does not matter.
			TableName = L.GetLocalizedString(Sp130LocalizationDictionary.Т6_7П_8);
			Description = L.GetLocalizedString(Sp130LocalizationDictionary.ЭлектроприводыСценическихМеханизмов);
			FileName = nameof(T6_7_8) + ".xml";
		}
		#endregion

		public override SpTableEnum SpTable => SpTableEnum.SP_T_6_7_8;
	}
	public class T6_7_9: T6_7Base {
		#region Constructors
		public T6_7_9() {
			TableName = L.GetLocalizedString(Sp130LocalizationDictionary.Т6_7П_9);
			Description = L.GetLocalizedString(Sp130LocalizationDictionary.ВычислительныхМашин_безТехнологическогоКондиционирования_);
			// nameof gives "T6_7_9.xml", which keeps the file name tied to the class name.
			FileName = nameof(T6_7_9) + ".xml";
		}
		#endregion

		public override SpTableEnum SpTable => SpTableEnum.SP_T_6_7_9;
	}
	public class T6_7_11: T6_7Base {
		#region Constructors
		public T6_7_11() {
			TableName = L.GetLocalizedString(Sp130LocalizationDictionary.Т6_7П_11);
			Description = L.GetLocalizedString(Sp130LocalizationDictionary.МеталлообрабатывающихИДеревообрабатывающихСтанковВМастерских);
			FileName = nameof(T6_7_11) + ".xml";
		}
		#endregion

		public override SpTableEnum SpTable => SpTableEnum.SP_T_6_7_11;
	}
	public class T6_7_12: T6_7Base {
		#region Constructors
		public T6_7_12() {
			TableName = L.GetLocalizedString(Sp130LocalizationDictionary.Т6_7П_12);
			Description = L.GetLocalizedString(Sp130LocalizationDictionary.МножительнойТехники_Фотолабораторий);
			FileName = nameof(T6_7_12) + ".xml";
		}
		#endregion

		public override SpTableEnum SpTable => SpTableEnum.SP_T_6_7_12;
	}
}
