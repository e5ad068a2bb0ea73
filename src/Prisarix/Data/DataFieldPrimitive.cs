using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Data.DataModel;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Data;

/// <summary>
/// Field holding a plain value of one primitive type, optionally lazy or dependent.
/// </summary>
internal class DataFieldPrimitive : DataField, IDataFieldPrimitive
{
	#region Поля

	protected PrimitiveType primitiveType;

	#endregion

	public override IEnumerable<Enum> Images
	{
		get { return new List<Enum> { Prisarix.Platform.Images.Простой }; }
	}

	// ---------------------

	#region Свойства

	/// <summary>
	///     Признак основного поля
	/// </summary>
	public bool Main { get; set; }

	/// <summary>
	///     Возвращает признак наличия значения по умолчанию для поля
	/// </summary>
	public bool HasDefaulValue => DefaultValue != null;

	public bool IsDependent { get; set; }

	/// <summary>
	///     Значение по умолчанию
	/// </summary>
	public object DefaultValue { get; set; }

	/// <summary>
	///     Устанавливает признак главной картинки
	/// </summary>
	public bool MainImage { get; set; }

	/// <summary>
	///     Тип данных, в котором будет храниться значение поля
	/// </summary>
	[Property(Text = Localization.DataBaseLocalizationDictionary.ТипДанных, Category = PlatformLocalizationDictionary.Параметры)]
	public PrimitiveType TypeOfField { get { return primitiveType; } set { primitiveType = value; } }

	/// <summary>
	///     Признак поля, загружаемого по требованию.
	/// </summary>
	public bool IsLazyLoad { get; set; }

	#endregion

	public override void SetValue(IItemObject owner, object value)
	{
		// Lazy fields keep their value in the object's lazy store under the field name, not in the
		// row.
		if (IsLazyLoad)
		{
			SetLazyField(owner as DataObject, value);
		}
		else
		{
			base.SetValue(owner, value);
		}

		// Change notification fires for both stores, and the image refresh only for the main image
		// field.
		OnValueChanged(owner);

		if (MainImage)
		{
			(owner as DataObject)?.OnPropertyGridImageChanged();
		}
	}

	private void SetLazyField(DataObject dataObject, object value)
	{
		dataObject.SetLazyValue(Name, value);
	}

	/// <summary>
	///     Возвращает значение целевого члена.
	/// </summary>
	/// <param name="owner">Объект, для которого необходимо получить значение свойства.</param>	
	/// <returns>Значение свойства, представленного текущим объектом <see cref="DataFieldPrimitive" />.</returns>
	public override object GetValue(IItemObject owner)
	{
	    // Read-only, lazy and dependent values come from the object's property, not the row;
	    // without a typed source and object they are null.
	    if (IsReadOnly || IsLazyLoad || IsDependent)
	    {
	        if (owner is DataObject p && p.DataTypedSource != null && owner.Object != null)
				return GetPropertyValue(owner.Object);
			
	        return null;
	    }

	    return base.GetValue(owner);
	}

	/// <summary>
	///     Устанавливает значение свойства, представленного текущим объектом.
	/// </summary>
	/// <param name="owner">Объект, для которого необходимо установить значение свойства.</param>
	/// <param name="value">Устанавливаемое значение свойства.</param>
	protected override void BaseSetValue(IItemObject owner, object value)
	{
		// Dependent fields ignore writes and only report the computed value.
		if (IsDependent)
			return;

		base.BaseSetValue(owner, value);
	}

	internal object GetLazyField(DataObject dataObject)
	{
		return dataObject.GetLazyValue(Name);
	}

	protected override IItem CreateItem()
	{
		return new DataFieldPrimitive();
	}

    /// <summary>
    ///     Создает копию текущего объекта.
    /// </summary>
    public override IItem Copy()
	{
		var field = base.Copy() as DataFieldPrimitive;

		field.Main = Main;

		field.TypeOfField = TypeOfField;

		field.MainImage = MainImage;

		field.DefaultValue = DefaultValue;

		// MaxLength defaults to -1, which this copy keeps as-is.
		field.MaxLength = MaxLength;

		field.DynamicPropertyText = DynamicPropertyText;

		field.DynamicDescription = DynamicDescription;

		field.DynamicPropertyCategory = DynamicPropertyCategory;

		field.DynamicCategoryProp = DynamicCategoryProp;

		field.DynamicReadOnly = DynamicReadOnly;

		field.DynamicReadOnlyProp = DynamicReadOnlyProp;

		field.IsLazyLoad = IsLazyLoad;

		field.IsDependent = IsDependent;

		field.HasResetMenuItem = HasResetMenuItem;

		return field;
	}

	/// <summary>
	///     Возвращает тип поля
	/// </summary>
	public Type GetFieldType()
	{
		// Types outside the listed cases give null, and Enum maps to the base Enum type rather
		// than a concrete enum.
		switch (primitiveType)
		{
			case PrimitiveType.Integer:
				return typeof(int);

			case PrimitiveType.Double:
				return typeof(double);

			case PrimitiveType.String:
				return typeof(string);

			case PrimitiveType.Boolean:
				return typeof(bool);

			case PrimitiveType.Enum:
				return typeof(Enum);
		}

		return null;
	}

	/// <summary>
	/// Максимальная длинна значения свойства
	/// </summary>
	public int MaxLength { get; set; } = -1;
}
