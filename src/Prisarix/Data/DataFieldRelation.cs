/*
 * Abstract base of the child, list and parent relation fields. It holds the related type and
 * declares list-form GetData and SetData. TypeOfField exposes RelationType as a DataType for the
 * property grid. Its converter offers every DataType in the declaring type's assembly.
 */
using System.Collections.Generic;
using Prisarix.Kit.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;

namespace Prisarix.Data;

internal abstract class DataFieldRelation : DataField, IDataFieldRelation
{
	#region Методы

	public abstract IList<IDataObject> GetData(IDataObject owner);

	public abstract void SetData(IDataObject owner, IList<IDataObject> value);

	#endregion

	#region Свойства

	public IDataType RelationType { get; set; }

	public override IItem Copy()
	{
		var field = base.Copy() as DataFieldRelation;

		field.RelationType = RelationType;

		return field;
	}

	[Property(Text = KitLocalizationDictionary.ТипДанных, Category = PlatformLocalizationDictionary.Параметры,
	          TypeConverter = typeof(TypeOfFieldConverter))]
	public DataType TypeOfField { get { return RelationType as DataType; } set { RelationType = value; } }
	#endregion

	internal sealed class TypeOfFieldConverter : ValueListConverter<DataField, DataType>
	{
		protected override List<DataType> GetValues(DataField obj)
		{
			var type = obj.DataType;

			// With no declaring type or no assembly, the choice list is empty.
			if (type != null && type.DataAssembly != null)
			{
				return new List<DataType>(obj.DataType.DataAssembly.DataTypes);
			}

			return new List<DataType>();
		}
	}
}
