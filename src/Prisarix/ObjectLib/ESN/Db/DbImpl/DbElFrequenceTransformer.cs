/*
 * Defines a switching-device data record that also acts as a feeder gadget and supplies a
 * property-grid image. Identification comes from Purpose, which feeds Category together with
 * DbSeries, and from NameNcu, which falls back to DbName both in GetShortName and in the read-only
 * NameNcu_OR_DbName. The pole-resistance getters report any value that is not positive as zero,
 * while their setters store input unchanged. The grid image is taken from DbImageRef when one is
 * set. A static EmptyObjRef is filled by SetEmptyObject and shared by all instances.
 */
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model.FiderGadgets;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;
using System;
using System.ComponentModel;
using static Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary;
using static Prisarix.ObjectLib.WireCommon.Db.Localization.ComponentLocalizationDictionary;
using static Prisarix.ObjectLib.ESN.Db.Localization.ElsLocalizationDictionary;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.AcElectricalEquipment;
using static Prisarix.ObjectLib.WireCommon.Db.Localization.DrawableLocalizationDictionary;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.Kit.Localization;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
	/// <summary>
	/// Частотный преобразователь.
	/// </summary>
	[DataType(Name = "ElFrequenceTransformer", Text = ElsLocalizationDictionary.ЧастотныеПреобразователи, Category = ElsLocalizationDictionary.КоммутационныеАппараты)]
	[CategoryOrders(CommonLocalizationDictionary.Идентификация, 1, CommonLocalizationDictionary.Электротехнические_параметры, 2, PowerLocalizationDictionary.Мощность, 3, CommonLocalizationDictionary.Окружающая_среда, 4, KitLocalizationDictionary.ObjectСonstructionProperties, 5, CommonLocalizationDictionary.Габариты, 6)]
	[EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<DbElFrequenceTransformer>), null)]
	public sealed class DbElFrequenceTransformer : ElDbCommutationalDeviceBase, IPropertyGridImageProvider, IDbFiderGadget
	{
		#region Поля.

		/// <summary>
		/// Активное сопротивление полюса: в МОм.
		/// </summary>
		private double _activeResistance;
		/// <summary>
		/// Реактивное сопротивление полюса: в МОм.
		/// </summary>
		private double _inductiveResistance;
		#endregion

		#region Методы.
		/// <summary>
		/// Writes to the static EmptyObjRef, so the reference is shared across all instances, and a
		/// later call replaces the earlier one.
		/// </summary>
		public override void SetEmptyObject(IDbObject emptyObject)
		{
			EmptyObjRef = emptyObject;
		}
		#endregion

		#region Переопределенные методы.

		/// <summary>
		/// Returns DbName even when NameNcu is set. Text built from ToString can therefore differ
		/// from GetShortName for the same object.
		/// </summary>
		public override string ToString()
		{
			return DbName;
		}
		#region Реализация интерфейсов.
		public string GetShortName()
		{
			// IsNullOrEmpty treats only null and "" as missing. For example, NameNcu "" returns
			// DbName, while a NameNcu of " " is returned as it is.
			if (!string.IsNullOrEmpty(NameNcu))
			{
				return NameNcu;
			}
			else
			{
				return DbName;
			}
		}

		/// <summary>
		/// Returns the same localized text for every instance, because it reads no instance state.
		/// </summary>
		public string GetDefaultShortName()
		{
			return LocalizationManagerExtension.GetLocalizedString<ElsLocalizationDictionary>(Част_Преоб_);
		}

		#endregion
		#endregion

		#region Свойсва.

		public static IDbObject EmptyObjRef { get; private set; }

		/// <summary>
		/// "Категория". Категория и назначение. Например: "Защита асинхронных электродвигателей" или "Приводное"
		/// </summary>
		[DataFieldPrimitive(Text = CommonLocalizationDictionary.Категория, Category = CommonLocalizationDictionary.Идентификация, TypeConverter = typeof(DbCurrentFieldValueListConverter<string>),
		Description = ElsLocalizationDictionary.Категория_Назначение_Серия_КоличествоПолюсов_Раздел)]
		[PropertyOrder(101)]
		public string Purpose
		{
			get
			{
				// Guards against a null field so that Category and other readers always get a
				// string.
				if (_purpose == null)
				{
					return string.Empty;
				}
				else
				{
					return _purpose;
				}
			}
			set
			{
				// Goes through SetCategoryChangedValue with a ref to the field, the same way as in
				// DbElFiderUtilities. Purpose is one of the two inputs to Category here.
				SetCategoryChangedValue(ref _purpose, value);

			}
		}
		[DataFieldPrimitive(Text = ElsLocalizationDictionary.НаименованиеВСоставеНКУ, Name = "NameNcu", Category = CommonLocalizationDictionary.Идентификация)]
		[PropertyOrder(105)]
		public string NameNcu
		{
			get
			{
				return _nameNcu;
			}
			set
			{
				_nameNcu = value;
				// Assigns the field directly and then raises PropertyChanged under the name
				// "Text", not "NameNcu". It does not go through SetCategoryChangedValue.
				InvokePropertyChanged(new PropertyChangedEventArgs("Text"));
			}
		}
		/// <summary>
		/// A read-only spec value that repeats the rule in GetShortName. If the fallback changes,
		/// both places must be kept in step.
		/// </summary>
		[SpecField(Text = "NameNcu/(DbName if NameNcu empty)", Category = CommonLocalizationDictionary.Идентификация)]
		public string NameNcu_OR_DbName
		{
			get
			{
				if (!string.IsNullOrEmpty(NameNcu))
				{
					return NameNcu;
				}
				else
				{
					return DbName;
				}
			}
		}
		/// <summary>
		/// "Номинальное напряжение питания постоянного тока". 
		/// </summary>
		[DataFieldPrimitive(Name = nameof(DbVoltage), Text = NominalDcVoltageLocalizationDictionary.НоминальноеНапряжениеПитанияПостоянногоТока, Category = CommonLocalizationDictionary.Электротехнические_параметры)]
		[PropertyOrder(199)]
		[EvosProperty(typeof(EvosAcEquipmentVoltagePropertySetter), false)]
		public double DbVoltage { get; set; } = 220;
		/// <summary>
		/// "Число фаз". Указывает количество фаз.
		/// </summary>
		[DataFieldPrimitive(Name = "PhaseCount", Text = CommonLocalizationDictionary.ЧислоФаз, Category = CommonLocalizationDictionary.Электротехнические_параметры, DefaultValue = Prisarix.ObjectLib.WireCommon.Db.DbFider.PhaseCountEnum.THREE)]
		[PropertyOrder(200)]
		[EvosProperty(typeof(EvosPoleCountFromPhaseCountEnumPropertySetter), false)]
		public Prisarix.ObjectLib.WireCommon.Db.DbFider.PhaseCountEnum PhaseCount { get; set; } = Prisarix.ObjectLib.WireCommon.Db.DbFider.PhaseCountEnum.PHASE_COUNT_3;

		/// <summary>
		/// "Номинальная мощность".
		/// </summary>
		[DataFieldPrimitive(Name = "DbPower", Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.НоминальнаяМощность, Category = CommonLocalizationDictionary.Электротехнические_параметры)]
		[PropertyOrder(201)]
		public double DbPower { get; set; } = 220;

		/// <summary>
		/// "Максимальное сечение провода".
		/// </summary>
		[DataFieldPrimitive(Name = "MaxCordS", Text = ElsLocalizationDictionary.Макс_СечениеПроводника, Category = CommonLocalizationDictionary.Окружающая_среда)]
		[PropertyOrder(404)]
		[EvosProperty(typeof(EvosMaxCordSPropertySetter), false)]
		public double DbMaxCordS { get; set; }

		/// <summary>
		/// "Категория".
		/// </summary>
		public override string Category
		{
			get
			{
				// Combines only Purpose and DbSeries. Unlike DbElFiderUtilities, base.Category is
				// not passed in.
				return StringUtils.CombineCategory(Purpose, DbSeries);
			}
		}
		#region Реализация интерфейсов.
		/// <summary>
		/// «Активное сопротивление полюса». Активное сопротивление полюса.
		/// </summary>
		[DataFieldPrimitive(Name = "ActiveResistance", Text = ElsLocalizationDictionary.АктивноеСопротивлениеПолюсаR_МОм, Category = PowerLocalizationDictionary.Мощность)]
		[PropertyOrder(300)]
		public double ActiveResistance
		{
			get
			{
				// Written as !(x > 0) so that negative values, zero and NaN all read as 0, since
				// NaN > 0 is false. For example, stored -3 reads 0, NaN reads 0 and 5 reads 5. The
				// setter keeps the raw value.
				if (!(_activeResistance > 0d))
				{
					return 0d;
				}
				return _activeResistance;
			}
			set
			{
				_activeResistance = value;
			}
		}
		/// <summary>
		/// "Реактивное сопротивление полюса".
		/// </summary>
		[DataFieldPrimitive(Name = "InductiveResistance", Text = ElsLocalizationDictionary.РеактивноеСопротивлениеПолюсаX_МОм, Category = PowerLocalizationDictionary.Мощность)]
		[PropertyOrder(301)]
		public double InductiveResistance
		{
			get
			{
				// Applies the same clamping rule as ActiveResistance to the stored inductive
				// value.
				if (!(_inductiveResistance > 0d))
				{
					return 0d;
				}
				return _inductiveResistance;
			}
			set
			{
				_inductiveResistance = value;
			}
		}
		#endregion
		#endregion
		#region IPropertyGridImageProvider.
		IImageSource IPropertyGridImageProvider.PropertyGridImage
		{
			get
			{
				// Returns null when no image reference is set. Otherwise it returns the Image held
				// by DbImageRef.
				if (DbImageRef != null)
				{
					return DbImageRef.Image;
				}
				return null;
			}
		}

		public event EventHandler PropertyGridImageChanged;

		private void OnPropertyGridImageChanged()
		{
			// The null-conditional call skips the invoke when no handler is attached. The event is
			// raised with this object as sender and EventArgs.Empty.
			PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
		}
		#endregion
		#region Поля.

		private string _purpose = string.Empty;
		private string _nameNcu = string.Empty;
		#endregion

		/// <summary>
		/// Localizes the FreqTransformer key on every read, through LocalizationManager.Localize
		/// rather than the extension call used in GetDefaultShortName.
		/// </summary>
		public string FiderGadgetName => LocalizationManager.Localize<ElsLocalizationDictionary>(FreqTransformer);
	}
}
