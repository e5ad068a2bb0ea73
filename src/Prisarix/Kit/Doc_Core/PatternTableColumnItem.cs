/*
 * Models one field of a document pattern table and keeps four validity flags in step with its
 * editable texts. Setting Mask, MaskCoef, DocumentOutputMask or DocumentColumn reparses that text
 * against the parent PatternGroupItem or the pattern's document, and most parses store the
 * resolved object for each part in MaskPart.Tag. Each check then recomputes IsPatternValid as the
 * AND of all four flags. When the main parent is not a loading-finished DocPattern, every check
 * returns at once; DoChecking reruns all four in a fixed order. The Select methods open a mask
 * editor on the relevant tree and return the edited text.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Kit.Doc_Core.PropertyVisible;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Expressions;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.Kit.Doc_Core
{
	[ItemSerializable]
	public sealed
		class PatternTableColumnItem:
		PatternItem,
		IMaskField,
		IPatternTableColumnItem
	{
		/// <summary>
		/// Localized display form of the no-output choice. PropertyDocumentColumn maps it to and
		/// from NonColumnDefaultName, the form kept in DocumentColumn, so the serialized value is
		/// the same whatever the UI language.
		/// </summary>
		public static readonly string NonColumnName =
			KitLocalizationDictionary.НеВыводить.GetLocalizedString();

		/// <summary>
		/// Symbol name for the value being scaled by the coefficient. CreateExpression declares it
		/// as a double and puts it in angle brackets in front of MaskCoef.
		/// </summary>
		public
		const
		string ResultValueName =
			"PatternTableColumnItemResultValue";

		/// <summary>
		/// Stored marker for "no output column". CheckDocumentColumn accepts it without looking it
		/// up in the document.
		/// </summary>
		public
		const
		string NonColumnDefaultName =
			"Не выводить";

		/// <summary>
		/// Тип объединения
		/// </summary>
		[PropertyOrder( 2 )]
		[Property( Text = KitLocalizationDictionary.ТипОбъединения, Category = KitLocalizationDictionary.СвойстваПоля )]
		[ItemPropertySerializable]
		public PatternGroupColumnType ColumnType { get; set; } = PatternGroupColumnType.NOT_CATEGORIZE;

		/// <summary>
		/// Every validity flag starts true, so a new field is not reported invalid before any of
		/// its texts has been parsed.
		/// </summary>
		public PatternTableColumnItem()
		{
			Text = KitLocalizationDictionary
				.Поле.GetLocalizedString();

			RoundType =
				RoundEnum.NotRound;

			IsDocOutputMaskValid = true;
			IsMaskValid = true;
			IsMaskCoefValid = true;
			IsDocumentColumnValid = true;
		}

		public override
		IEnumerable<Enum> Images =>
			new
				List<Enum>(1)
				{
					Platform.Images.Field
				};

		/// <summary>
		/// Текст образца ячейки
		/// </summary>
		[PropertyOrder( 1 )]
		[ItemPropertySerializable]
		[Property( Text = PlatformLocalizationDictionary.Текст, Category = KitLocalizationDictionary.СвойстваПоля )]
		public override
		string Text
		{
			get => base.Text;
			set => base.Text = value;
		}


		/// <summary>
		/// Backing text for DocumentOutputMask. PutTogetherDocumentOutputMaskFromParts writes it
		/// directly, which skips the reparse in the setter.
		/// </summary>
		private
		string
			_documentOutputMask;

		#region SortDocumentOutputMask

		/// <summary>
		/// Parts of DocumentOutputMask split on angle brackets and on square brackets. Each parse
		/// replaces these lists with new ones rather than refilling them.
		/// </summary>
		public List<MaskPart> DocumentOutputMaskParts { get; private set; } = new List<MaskPart>();
		public List<MaskPart> DocumentOutputMaskCounterParts { get; private set; } = new List<MaskPart>();

		#endregion


		#region: Add column type :

		/// <summary>
		/// Тип добавляемых колонок в Prototype
		/// </summary>
		[PropertyOrder( 3 )]
		[DynamicPropertyFilter( typeof( PropertyVisible.PropertyVisible.ColumnTypeIsAdd ) )]
		[ItemPropertySerializable]
		[Property( Text = KitLocalizationDictionary.ТипСуммируемыхЗначений, Category = KitLocalizationDictionary.СвойстваПоля )]
		public PatternGroupAddColumnType AddColumnType { get; set; }

		#endregion


		#region : Document column :

		/// <summary>
		/// Starts empty, which CheckDocumentColumn treats as invalid.
		/// </summary>
		private
		string
			_documentColumn =
				string.Empty;

		/// <summary>
		/// Название колонки в документе
		/// </summary>
		[ItemPropertySerializable]
		public
		string DocumentColumn
		{
			get =>
				_documentColumn;

			// Every assignment reruns the column check, including an assignment of the same name.
			set
			{
				_documentColumn =
					value;

				CheckDocumentColumn();
			}
		}

		/// <summary>
		/// Название колонки в документе
		/// </summary>
		[PropertyOrder( 1 )]
		[Property(
			Text = KitLocalizationDictionary.КолонкаДокумента,
			TypeConverter = typeof( DocumentColumnValuesProvider ),
			Category = KitLocalizationDictionary.ВыводВДокумент )]
		public
		string PropertyDocumentColumn
		{
			// Shows the stored marker as its localized label. Any other name passes through
			// unchanged.
			get =>
				DocumentColumn == NonColumnDefaultName
					? NonColumnName
					: DocumentColumn;

			// An equal value is ignored. Picking NonColumnName stores NonColumnDefaultName
			// instead, and the getter turns that back into NonColumnName. The equality test
			// compares against the stored form, so reselecting the no-output label still reassigns
			// the marker and reruns the check.
			set
			{
				if ( DocumentColumn == value )
				{
					return;
				}

				DocumentColumn =
					value == NonColumnName
						? NonColumnDefaultName
						: value;
			}
		}

		/// <summary>
		/// Resets the flag to true, then lowers it for an empty name or for a name the pattern
		/// document cannot resolve with GetColumn. The no-output choice is accepted without a
		/// lookup. Each path past the loading check refreshes IsPatternValid.
		/// </summary>
		private
		void CheckDocumentColumn()
		{
			if ( IsLoading )
			{
				return;
			}

			IsDocumentColumnValid =
				true;

			if ( string.IsNullOrEmpty( _documentColumn ) )
			{
				IsDocumentColumnValid =
					false;

				SetIsPatternValid();
				return;
			}

			if ( PropertyDocumentColumn == NonColumnName )
			{
				SetIsPatternValid();
				return;
			}

			DocPattern
				pattern =
					MainParent as DocPattern;

			// IsLoading is true whenever MainParent is not a DocPattern, so reaching this line
			// implies pattern is set.
			Guard.ThrowIf.Argument.IsNull( pattern, nameof( pattern ) );

			if ( pattern.Document.GetColumn( _documentColumn ) == null )
			{
				IsDocumentColumnValid =
					false;
			}

			SetIsPatternValid();
		}

		/// <summary>
		/// Правильность ввода названия колонки в документ
		/// </summary>
		[PropertyOrder( 2 )]
		[Property(
			Text = KitLocalizationDictionary.КорректныйВвод_,
			Category = KitLocalizationDictionary.ВыводВДокумент,
			ReadOnly = true )]
		public
		bool IsDocumentColumnValid
		{
			get;
			set;
		}

		#endregion


		#region : Document output mask :

		/// <summary>
		/// Маска строки
		/// </summary>
		[PropertyOrder(3)]
		[Property(Text = KitLocalizationDictionary.МаскаВыводаВДокумент, EditorType = typeof(SelectObjectEditor<DocumentOutputMaskSelector>), Category = KitLocalizationDictionary.ВыводВДокумент)]
		[ItemPropertySerializable]
		public
		string DocumentOutputMask
		{
			get => _documentOutputMask;
			// Each assignment reparses both the field parts and the counter parts.
			set
			{
				_documentOutputMask =
					value;
				ParseDocOutputMask();
			}
		}

		/// <summary>
		/// Выбор маски для редактора свойств
		/// </summary>
		public
		string SelectDocumentOutputMask()
		{
			using
				IDocPatternMaskEditor
					editor =
						CwPlatform
							.ResolveNotNull<IDocPatternMaskEditorFactory>()
							.CreateEditor();

			// Starts the editor on the current mask with the parent as root, adds a separate
			// counters node when the parent has counters, and returns the editor's mask after
			// ShowEditor. The using statement disposes the editor when the method returns.
			editor.Mask = DocumentOutputMask;

			IItemComposite
				root =
					Parent;

			editor.SetRoot( root );

			List<PatternCounterItem>
				counterItems =
					GetCounters();

			if ( counterItems.Count > 0 )
			{
				ItemCompositeSingleImage
					countersRoot =
						new
							ItemCompositeSingleImage( Platform.Images
								                          .Counter )
							{
								Text = KitLocalizationDictionary.Счетчики
									.GetLocalizedString()
							};

				// The Counter object of each counter item becomes a child of the new counters
				// node.
				foreach ( PatternCounterItem patternCounterItem in counterItems )
				{
					countersRoot
						.Children
						.Add( patternCounterItem
							      .Counter );
				}

				editor.AddRoot( countersRoot );
			}

			// The parent test comes first because the parent may itself be a PatternGroupItem,
			// which the next test would reject. Other group items and the pattern node are
			// rejected, and every other item is accepted.
			editor.Filter =
				delegate( IItem item )
				{
					if ( item == Parent )
					{
						return
							true;
					}

					if ( item is PatternGroupItem )
					{
						return
							false;
					}

					if ( item is DocPattern )
					{
						return
							false;
					}

					return
						true;
				};

			editor.ShowEditor();

			return
				editor.Mask;
		}

		/// <summary>
		/// Проблемы при вводе маски строки для редактора свойств
		/// </summary>
		[PropertyOrder(4)]
		[Property(Text = KitLocalizationDictionary.КорректныйВвод_, Category = KitLocalizationDictionary.ВыводВДокумент, ReadOnly = true)]
		public
		bool IsDocOutputMaskValid
		{
			get;
			set;
		}

		/// <summary>
		/// Получить список счетчиков
		/// </summary>
		/// <exception cref="Exception">Сбой во время выполнения операции</exception>
		private
		List<PatternCounterItem> GetCounters()
		{
			// A missing parent throws instead of giving an empty list. Otherwise the parent is
			// cast to PatternItem, a cast that throws InvalidCastException for any other item
			// type.
			if ( Parent == null )
			{
				throw new Exception( "Parent is null" );
			}

			return
				(( PatternItem )Parent)
				.GetCounters();
		}

		/// <summary>
		/// Обработка маски редактора свойств
		/// </summary>
		private
		void ParseDocOutputMask()
		{
			// Resets the flag, then runs the angle-bracket field check and the square-bracket
			// counter check. The field check may stop early, but the counter check always runs, so
			// counter tags are refreshed even when a field name is already unknown.
			if ( IsLoading )
			{
				return;
			}

			IsDocOutputMaskValid =
				true;

			ParseDocumentMaskFields();
			ParseDocumentMaskCounterFields();

			SetIsPatternValid();
		}

		private
		void ParseDocumentMaskCounterFields()
		{
			// Each value part is looked up as a counter of the parent group. The result, null when
			// no counter matches, goes into Tag for PutTogetherDocumentOutputMaskFromParts. Unlike
			// the field check, this loop does not stop at the first missing counter.
			DocumentOutputMaskCounterParts =
				MaskPart
					.ParseMask(
						DocumentOutputMask,
						"[",
						"]" );

			PatternGroupItem
				group =
					Parent as PatternGroupItem;

			foreach ( MaskPart maskPart in DocumentOutputMaskCounterParts )
			{
				if ( !maskPart.IsValue )
				{
					continue;
				}

				PatternCounterItem.CounterItem.CounterValueItem
					counter =
						group.GetCounter( maskPart.Part );

				if ( counter == null )
				{
					IsDocOutputMaskValid =
						false;
				}

				maskPart.Tag =
					counter;
			}
		}

		/// <summary>
		/// Rebuilds the mask from the counter parts, using each tagged counter's current Prefix,
		/// Name and Suffix and copying untagged parts as they are. Example: a counter with Prefix
		/// "[", Name "N2" and Suffix "]" contributes "[N2]". The result goes to the backing field,
		/// so no reparse runs and the parts keep their tags.
		/// </summary>
		public
		void PutTogetherDocumentOutputMaskFromParts()
		{
			string
				result =
					string.Empty;

			foreach ( MaskPart maskPart in DocumentOutputMaskCounterParts )
			{
				PatternCounterItem.CounterItem.CounterValueItem
					counter =
						maskPart.Tag as PatternCounterItem.CounterItem.CounterValueItem;

				if ( counter == null )
				{
					result +=
						maskPart.Part;

					continue;
				}

				result +=
					counter.Prefix + counter.Name + counter.Suffix;
			}

			_documentOutputMask =
				result;
		}

		private
		void ParseDocumentMaskFields()
		{
			// Checks each value part against the parent group's columns. The first unknown name
			// lowers the flag and ends the loop, so later parts go unchecked. This pass sets no
			// tags.
			DocumentOutputMaskParts =
				MaskPart
					.ParseMask(
						DocumentOutputMask,
						"<",
						">" );

			PatternGroupItem
				group =
					Parent as PatternGroupItem;

			foreach ( MaskPart maskPart in DocumentOutputMaskParts )
			{
				if ( !maskPart.IsValue )
				{
					continue;
				}

				if ( group.GetColumn( maskPart.Part ) != null )
				{
					continue;
				}

				IsDocOutputMaskValid =
					false;

				return;
			}
		}

#endregion


#region : Field maks :

		private
		string
			_mask =
				string.Empty;

		/// <summary>
		/// Маска образца
		/// </summary>
		[PropertyOrder( 1 )]
		[Property(
			Text = KitLocalizationDictionary.Маска,
			EditorType = typeof( SelectObjectEditor<MaskSelector> ),
			Category = KitLocalizationDictionary.Маска )]
		[ItemPropertySerializable]
		public
		string Mask
		{
			get =>
				_mask;

			// Each assignment reparses the mask and re-resolves its fields.
			set
			{
				_mask =
					value;

				ParseFieldMask();
			}
		}

		[PropertyOrder( 2 )]
		[Property(
			Text = KitLocalizationDictionary.КорректныйВвод_,
			Category = KitLocalizationDictionary.Маска,
			ReadOnly = true )]
		public
		bool IsMaskValid
		{
			get;
			set;
		}

		/// <summary>
		/// Unlike the other part lists, this one is never replaced; ParseFieldMask clears and
		/// refills it, so the list reference stays the same.
		/// </summary>
		public
		List<MaskPart>
			MaskParts { get; } =
			new
				List<MaskPart>();

		/// <summary>
		///		Выбор маски для редактора свойств
		/// </summary>
		public
		string SelectMask()
		{
			// The editor root depends on the group. With a table item, the root is the group's
			// SchemaTable, and a missing schema returns the current mask. Without a table item, a
			// group that does not group by category returns an empty string. Otherwise the roots
			// are the columns shared by every subgroup, and the current mask is returned when
			// there are none.
			var
				group =
					Parent as PatternGroupItem;

			using
				IDocPatternMaskEditor
					editor =
						CwPlatform
							.ResolveNotNull<IDocPatternMaskEditorFactory>()
							.CreateEditor();

			editor.Mask =
				Mask;

			IItemComposite
				root;

			if ( group.GetTableItem() != null )
			{
				root =
					group.SchemaTable;

				if ( root == null )
				{
					return
						Mask;
				}

				editor.SetRoot( root );
			}
			else
			{
				if ( !group.DoCategoryGrouping )
				{
					return
						string.Empty;
				}

				List<PatternTableColumnItem>
					columns =
						GetColumnsIntersection();

				if ( columns.Count == 0 )
				{
					return
						Mask;
				}

				foreach ( PatternTableColumnItem columnItem in columns )
				{
					editor.AddRoot( columnItem );
				}
			}

			editor.ShowEditor();

			return
				editor.Mask;
		}

		private
		List<PatternTableColumnItem>
		GetColumnsIntersection()
		{
			// Starts from the first subgroup's columns. For each later subgroup it keeps those
			// whose Text matches a column Text there, and it keeps the first subgroup's item, not
			// the match. Example: subgroups with columns {A,B}, {B,C} and {B} give [B] from the
			// first subgroup. A missing group or no subgroups gives an empty list.
			var
				group =
					Parent as PatternGroupItem;

			if ( group == null )
			{
				return
					new List<PatternTableColumnItem>();
			}

			List<PatternGroupItem>
				subGroups =
					group.GetChildren<PatternGroupItem>();

			if ( subGroups.Count == 0 )
			{
				return
					new List<PatternTableColumnItem>();
			}

			List<PatternTableColumnItem>
				intersection =
					subGroups[0]
						.GetChildren<PatternTableColumnItem>();

			for ( var i = 1; i < subGroups.Count; i++ )
			{
				// The previous round is copied before clearing because intersection is both the
				// input and the output of each round.
				var
					tmp =
						new
							List<PatternTableColumnItem>(
								intersection );

				intersection
					.Clear();

				List<PatternTableColumnItem>
					subGroup =
						subGroups[i]
							.GetChildren<PatternTableColumnItem>();

				foreach ( PatternTableColumnItem item1 in tmp )
				{
					foreach ( PatternTableColumnItem item2 in subGroup )
					{
						if ( item2.Text != item1.Text )
						{
							continue;
						}

						intersection
							.Add( item1 );
					}
				}
			}

			return
				intersection;
		}

		/// <summary>
		/// Парсинг маски
		/// </summary>
		private
		void ParseFieldMask()
		{
			// Rebuilds MaskParts and tags each value part with the field it names. With a table
			// item, the field comes from the group's schema table. Otherwise, when
			// CheckSubGroupFields accepts the name, it is a DocSchemaCategoryField built from the
			// subgroup fields. Any part left unresolved lowers IsMaskValid.
			if ( IsLoading )
			{
				return;
			}

			IsMaskValid =
				true;

			var
				group =
					Parent as PatternGroupItem;

			// Called before any part is resolved, ahead of the SchemaTable reads in the loop.
			group
				.LoadDocSchemaTable();

			MaskParts.Clear();

			MaskParts
				.AddRange(
					MaskPart
						.ParseMask(
							Mask,
							"<",
							">" ) );

			foreach ( MaskPart part in MaskParts )
			{
				if ( !part.IsValue )
				{
					continue;
				}

				IPatternTableItem
					table =
						group.GetTableItem();

				DocSchemaTableField
					field =
						null;

				if ( table != null )
				{
					// Without a schema table the part is marked invalid and skipped, so no Tag is
					// assigned to it.
					if ( group.SchemaTable == null )
					{
						IsMaskValid =
							false;

						continue;
					}

					field =
						group
							.SchemaTable
							.GetTableField( part.Part );
				}
				else if ( group.CheckSubGroupFields( part.Part ) )
				{
					field =
						new
							DocSchemaCategoryField(
								group.GetSubGroupFields( part.Part ) );
				}

				if ( field == null )
				{
					IsMaskValid =
						false;
				}

				part.Tag =
					field;
			}

			SetIsPatternValid();
		}

#endregion


#region : Round :

		/// <summary>
		/// Разделитель значений
		/// </summary>
		[PropertyOrder( 5 )]
		[DynamicPropertyFilter( typeof( PropertyVisible.PropertyVisible.ColumnTypeIsAddAndAddColumnTypeIsString ) )]
		[Property(
			Text = KitLocalizationDictionary.Разделитель,
			Category = KitLocalizationDictionary.Форматирование )]
		[ItemPropertySerializable]
		public
		string Splitter
		{
			get;
			set;
		}

		/// <summary>
		/// Округление с точностью до
		/// </summary>
		[PropertyOrder( 5 )]
		[DynamicPropertyFilter( typeof( PropertyVisible.PropertyVisible.RoundPrecisionIsVisible ) )]
		[Property(
			Text = KitLocalizationDictionary.ОкруглятьСТочностьюДо,
			Category = KitLocalizationDictionary.Форматирование,
			TypeConverter = typeof( RoundPrecisionValuesConverter ) )]
		[ItemPropertySerializable]
		public
		double RoundPrecision
		{
			get;
			set;
		}

		/// <summary>
		/// Округлять до
		/// </summary>
		[PropertyOrder( 5 )]
		[DynamicPropertyFilter( typeof( PropertyVisible.PropertyVisible.ColumnTypeIsAddAndAddColumnTypeIsDigital ) )]
		[Property(
			Text = KitLocalizationDictionary.ОкруглятьДо,
			Category = KitLocalizationDictionary.Форматирование )]
		[ItemPropertySerializable]
		public
		RoundEnum RoundType
		{
			get;
			set;
		}

		public
		class RoundPrecisionValuesConverter :
			ValueListConverter<object, double>
		{
			/// <summary>
			/// Offers the same six precisions, from 0.001 to 10, whatever object is passed in.
			/// </summary>
			protected override
			List<double> GetValues(
				object obj )
			{
				return
					new List<double> { 0.001, 0.01, 0.1, 1d, 5d, 10d };
			}
		}

#endregion


#region : Mask coef :

		/// <summary>
		/// Постсуммарный коэффициент колонки
		/// </summary>
		[PropertyOrder( 6 )]
		[DynamicPropertyFilter( typeof( PropertyVisible.PropertyVisible.ColumnTypeIsAddAndAddColumnTypeIsDigital ) )]
		[Property(
			Text = KitLocalizationDictionary.ПостсуммарныйКоэффициент,
			Category = KitLocalizationDictionary.Форматирование,
			EditorType = typeof( SelectObjectEditor<MaskCoefSelector> ) )]
		[ItemPropertySerializable]
		public
		string MaskCoef
		{
			get =>
				_coef;

			// Each assignment reparses the coefficient and rebuilds Expression.
			set
			{
				_coef =
					value;
				ParseMaskCoef();
			}
		}

		private
		string
			_coef =
				string.Empty;

		[DynamicPropertyFilter( typeof( PropertyVisible.PropertyVisible.ColumnTypeIsAddAndAddColumnTypeIsDigital ) )]
		[Property(
			Text = KitLocalizationDictionary.КорректныйВвод_,
			Category = KitLocalizationDictionary.Форматирование,
			ReadOnly = true )]
		public
		bool IsMaskCoefValid
		{
			get;
			set;
		}

		/// <summary>
		/// Parts of MaskCoef. GetCoefTableField and CreateExpression read the Tag values set by the
		/// last parse.
		/// </summary>
		public
		List<MaskPart>
			MaskCoefParts { get; private set; } =
			new List<MaskPart>();

		public
		string SelectMaskCoef()
		{
			// Unlike SelectMask, this always roots the editor at the group's schema table, and
			// returns the current coefficient unchanged when there is none.
			var
				group =
					Parent as PatternGroupItem;

			using
				IDocPatternMaskEditor
					editor =
						CwPlatform
							.ResolveNotNull<IDocPatternMaskEditorFactory>()
							.CreateEditor();

			editor.Mask =
				MaskCoef;

			IItemComposite
				root =
					group.SchemaTable;

			if ( root == null )
			{
				return
					MaskCoef;
			}

			editor.SetRoot( root );

			editor.ShowEditor();

			return
				editor.Mask;
		}

		private
		void ParseMaskCoef()
		{
			// Tags each value part with its schema table field, lowering the flag for a missing
			// schema or an unknown field, then rebuilds Expression from those tags.
			// CreateExpression can lower the flag too, which is why SetIsPatternValid comes after
			// it.
			if ( IsLoading )
			{
				return;
			}

			IsMaskCoefValid =
				true;

			var
				group =
					Parent as PatternGroupItem;

			MaskCoefParts =
				MaskPart
					.ParseMask(
						MaskCoef,
						"<",
						">" );

			foreach ( MaskPart part in MaskCoefParts )
			{
				if ( !part.IsValue )
				{
					continue;
				}

				if ( group.SchemaTable == null )
				{
					IsMaskCoefValid =
						false;

					continue;
				}

				DocSchemaTableField
					field =
						group.SchemaTable
							.GetTableField( part.Part );

				if ( field == null )
				{
					IsMaskCoefValid =
						false;
				}

				part.Tag =
					field;
			}

			CreateExpression();

			SetIsPatternValid();
		}


		/// <summary>
		/// Создать бинарное дерево выражения для вычисления
		/// </summary>
		private
		void CreateExpression()
		{
			// Clearing first means every early return leaves Expression null. An expression is
			// built only for ADD columns of Digital type with a non-empty coefficient, and those
			// early returns leave IsMaskCoefValid unchanged.
			Expression =
				null;

			if ( ColumnType != PatternGroupColumnType.ADD )
			{
				return;
			}

			if ( AddColumnType != PatternGroupAddColumnType.Digital )
			{
				return;
			}

			if ( string.IsNullOrEmpty( MaskCoef ) )
			{
				return;
			}

			var
				symbols =
					new
						List<SymbolTableObject>(
							MaskCoefParts.Count );

			// Each tagged field becomes a symbol named by its PathName and typed by its property
			// type. Literal parts, untagged parts and fields whose symbol type is Unknown are left
			// out.
			foreach ( MaskPart maskPart in MaskCoefParts )
			{
				if ( !maskPart.IsValue )
				{
					continue;
				}

				var
					tableField =
						maskPart.Tag as DocSchemaTableField;

				if ( tableField == null )
				{
					continue;
				}

				SymbolTableObject
					symbol =
						new SymbolTableObject(
							tableField.PathName,
							tableField.PropertyInfo.PropertyType );

				if ( symbol.Type == SymbolTableObjectsType.Unknown )
				{
					continue;
				}

				symbols
					.Add(
						symbol );
			}

			// The result symbol is declared as a double and prefixed to the coefficient. Example:
			// a MaskCoef of "*<Price>" gives the expression text
			// "<PatternTableColumnItemResultValue>*<Price>".
			symbols
				.Add(
					new SymbolTableObject(
						ResultValueName,
						typeof( double ) ) );

			Expression
				expression =
					Expression
						.Create(
							$"<{ResultValueName}>{MaskCoef}",
							symbols,
							null );

			// The expression is kept only if it has no errors and its result type is double or
			// int. Otherwise Expression stays null and the coefficient is marked invalid.
			if ( expression.Errors.Count == 0 )
			{
				if ( expression.ResultType == typeof( double ) ||
					 expression.ResultType == typeof( int ) )
				{
					Expression =
						expression;

					return;
				}
			}

			IsMaskCoefValid =
				false;
		}

		/// <summary>
		/// Null whenever there is no usable coefficient expression, including for columns that are
		/// not of ADD type with Digital values.
		/// </summary>
		public
		Expression
			Expression { get; private set; }

		/// <summary>
		/// Проверяет образец ячейки и маску строки на корректный ввод
		/// </summary>
		private
		void SetIsPatternValid()
		{
			// All four flags must be true. Each check resets only its own flag, so a false left by
			// another check keeps the pattern invalid until that check runs again.
			IsPatternValid =
				IsMaskCoefValid &&
				IsMaskValid &&
				IsDocOutputMaskValid &&
				IsDocumentColumnValid;
		}

#endregion


#region : Menu commands :

		public override
		List<ContextMenuCommandItem> GetMenuItems(
			bool isReadOnly )
		{
			// Builds a single image-only command that removes this field.
			List<ContextMenuCommandItem>
				list =
					new
						List<ContextMenuCommandItem>();

			ContextMenuCommandItem
				command =
					new
						ContextMenuCommandItem(
							"_removeField",
							KitLocalizationDictionary
								.УдалитьПоле
								.GetLocalizedString(),
							null,
							null )
					{
						Image = Platform.Images.Delete
					};

			command
				.ClickDelegate +=
				RemoveColumnClick;

			command.DisplayStyle = ItemDisplayStyle.Image;

			list
				.Add(
					command );

			return
				list;
		}

		private
		void RemoveColumnClick( [CanBeNull] MenuItemClickEventArgs eventArgs )
		{
			// Removes this field from its parent's children. With no parent nothing happens, and
			// eventArgs is never read.
			IItemComposite
				children =
					Parent;

			if ( children == null )
			{
				return;
			}

			children
				.Children
				.Remove(
					this );
		}

#endregion


#region : IMaskField :

		/// <summary>
		/// Prefix, PathName and Suffix together spell &lt;Text&gt;, the same angle brackets the
		/// field masks are parsed on.
		/// </summary>
		public string PathName => Text;

		public string Suffix => ">";

		public string Prefix => "<";

		/// <summary>
		/// Searches the coefficient parts tagged by the last ParseMaskCoef and returns the first
		/// field whose PathName equals name, or null. Literal and untagged parts are skipped.
		/// </summary>
		public
		DocSchemaTableField GetCoefTableField( string name )
		{
			foreach ( MaskPart maskPart in MaskCoefParts )
			{
				if ( !maskPart.IsValue )
				{
					continue;
				}

				var
					docSchemaTableField =
						maskPart.Tag as DocSchemaTableField;

				if ( docSchemaTableField == null )
				{
					continue;
				}

				if ( docSchemaTableField.PathName == name )
				{
					return
						docSchemaTableField;
				}
			}

			return
				null;
		}

#endregion

		/// <summary>
		/// Also counts as loading when the main parent is not a DocPattern, so a field not yet
		/// attached to a pattern skips all parsing.
		/// </summary>
		private
		bool IsLoading =>
			!( MainParent is DocPattern pattern )
				? true
				: pattern.IsLoading;

		/// <exception cref="Exception">Сбой во время выполнения операции</exception>
		public override
		void DoChecking()
		{
			// Each check ends with SetIsPatternValid, so IsPatternValid reflects all four fresh
			// flags only after the document column check, which runs last.
			ParseFieldMask();

			ParseMaskCoef();

			ParseDocOutputMask();

			CheckDocumentColumn();
		}


		/// <summary>
		/// Категоия PropertyGrid'а
		/// </summary>
		public override
		string Category
		{
			// Fields of a chapter group get the chapter-fields category. Every other case,
			// including a parent that is not a group, gets the general fields category.
			get
			{
				if ( Parent is PatternGroupItem group )
				{
					return
						group.IsChapter
							? KitLocalizationDictionary.ПоляРаздела.GetLocalizedString()
							: KitLocalizationDictionary.Поля.GetLocalizedString();
				}

				return
					KitLocalizationDictionary.Поля.GetLocalizedString();
			}
		}
	}
}
