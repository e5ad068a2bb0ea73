/*
 * Holds the layout dimensions and seven line styles that the schema generator's settings show in a
 * property grid and persist through the item serializer. Dimension setters silently ignore
 * non-positive input. The box and workplace heights are also cross-checked against
 * DefaultHorizontalThread1Pos: on conflict a localized message box is shown and the old value is
 * kept. The box heights and DefaultHorizontalThread1Pos are persisted through unvalidated Ser twin
 * properties, and thread styles through flat per-thread accessors. SetDefault writes backing
 * fields directly, so defaults never trigger the checks. The seven Thread objects feed Threads,
 * which Layers turns into a cached list of AcadSystemLayer.
 */
using Prisarix.Acad;
using Prisarix.Graphic.DrawStyles;
using Prisarix.Reflection;
using Prisarix.SCS.AddIn.Localization;
using Prisarix.SCS.Reports.SchemaReport;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Reflection;
using Prisarix.Utils;
using System.Collections.Generic;
using System.Drawing.Design;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Extensions;
using Prisarix.Wpf.PropertyGrid.Editors;

namespace Prisarix.SCS.Reports.SchemaGenerator
{
	/// <summary>
	/// Configuration item whose persisted state is the set of members marked
	/// ItemPropertySerializable; the Property and PropertyOrder attributes only drive how the grid
	/// labels, groups and sorts them.
	/// </summary>
	[ItemSerializable]
	public sealed class SchemaDimensions : SchemaConfigItem
	{
		/// <summary>
		/// Style of one kind of connection line: the layer it is drawn on, its line weight and its
		/// color, edited as a nested object in the grid.
		/// </summary>
		public sealed class Thread
		{
			private string _layerName = string.Empty;

			[Property(Text = PlatformLocalizationDictionary.Слой)]
			public string LayerName
			{
				get
				{
					return _layerName;
				}
				set
				{
					// Surrounding whitespace is stripped so the name matches when used as a layer
					// name; a null value stays null rather than becoming empty.
					_layerName = value?.Trim();
				}
			}

			[Property(Text = PlatformLocalizationDictionary.Толщина)]
			public LineWeigh Width { get; set; } = LineWeigh.Weigh20;


			[Property(Text = PlatformLocalizationDictionary.Цвет, EditorType = typeof(ColorEditor))]
			public CwColor ThreadColor { get; set; }

			/// <summary>
			/// Builds the one-line summary shown for the collapsed Thread in the grid: the layer
			/// name, the weight as a decimal and the color by name.
			/// </summary>
			public override string ToString()
			{
				try
				{
					// The enum's integer value is divided by 100, so an underlying value of 25
					// would print as 0.25.
					var width = (int) Width / 100.0;
					// Colors with a registered name are shown by that name; otherwise the lookup
					// yields null or empty and the RGB fallback below is used.
					var thread = CwPlatform.ResolveNotNull<ICwSystemColors>().GetDefinedColorName(ThreadColor);
					if (string.IsNullOrEmpty(thread))
					{
						// Unnamed colors print as their components, e.g. "(210, 105, 30)".
						thread = $"({ThreadColor.R}, {ThreadColor.G}, {ThreadColor.B})";
					}

					// The localized format has three placeholders: layer name, invariant-culture
					// width (so the decimal separator does not depend on the user's locale) and
					// color text.
					return string.Format(ScsAddinLocalizationDictionary._0__Толщина__1__Цвет__2_.GetLocalizedString(), LayerName, width.ToInvariantString(), thread);
				}
				catch
				{
					// Any failure, such as the color service not resolving, turns into an empty
					// summary instead of an exception inside the grid.
					return string.Empty;
				}
			}
		}

		private double _startFloorHeight;

		[Property(Text = ScsAddinLocalizationDictionary.МинимальнаяВысотаСтроки_этажа_,
			Category = StudioKitLocalizationDictionary.Annotations)]
		[PropertyOrder(20)]
		[ColumnInfo(Name = "WorkHeight")]
		[ItemPropertySerializable]
		public double StartFloorHeight
		{
			get
			{
				return _startFloorHeight;
			}
			set
			{
				// Zero and negative heights are dropped without a message, leaving the previous
				// value in place.
				if (value <= 0)
				{
					return;
				}

				_startFloorHeight = value;
			}
		}

		/// <summary>
		/// Height of one floor row, never less than StartFloorHeight. It grows to fit seven
		/// horizontal runs above the lowest one; with the defaults, 45 + 7 × 1.25 = 53.75, which
		/// exceeds 50, so 53.75 is returned.
		/// </summary>
		public double FloorHeight
		{
			get
			{
				if (DefaultHorizontalThread1Pos + 7 * HorizontalThreadDistance < StartFloorHeight)
				{
					return StartFloorHeight;
				}

				return DefaultHorizontalThread1Pos + 7 * HorizontalThreadDistance;
			}
		}

		/// <summary>
		/// Not shown in the grid or serialized; it is only assigned in SetDefault, so it stays 0
		/// until SetDefault runs.
		/// </summary>
		public double DefaultLineColumnWidth { get; private set; }

		[Property(Text = ScsAddinLocalizationDictionary.РасстояниеОтПолаДоГоризональногоУчасткаСоединенийГоризонтальнойПодсистемы_СамыйНижнийУчасток,
			Category = StudioKitLocalizationDictionary.Annotations,
			Description = ScsAddinLocalizationDictionary.ЗначениеПоля_РасстояниеОтПолаДоГоризональногоУчасткаСоединенийГоризонтальнойПодсистемы_СамыйНижнийУчасток_НеМожетБытьМеньшеИлиРавно_1_суммеПолей_РасстояниеОтПолаДоКонструктива_И_ВысотаКонструктива_2_суммеПолей_РасстояниеОтПолаДоРабочегоМеста_И_ВысотаРабочегоМеста_)]
		[PropertyOrder(60)]
		[ColumnInfo(Name = "DefaultHorizontalThread1Pos")]
		public double DefaultHorizontalThread1Pos
		{
			// Reads through the Ser twin, which holds the actual value.
			get
			{
				return DefaultHorizontalThread1PosSer;
			}
			// A new value must exceed both the box top (BoxHeight + BoxPosHeight) and the
			// workplace top (WpHeight + WpPosHeight). With the defaults, both sums are 22.5 and
			// 10, so anything up to 22.5 is rejected with a message and the stored value is
			// unchanged.
			set
			{
				if (BoxHeightSer + BoxPosHeightSer >= value)
				{
					CwPlatform.ResolveNotNull<Platform.PlatformIfaces.IMessageBox>().Show(ScsAddinLocalizationDictionary.ЗначениеПоля_РасстояниеОтПолаДоГоризональногоУчасткаСоединенийГоризонтальнойПодсистемы_СамыйНижнийУчасток_НеМожетБытьМеньшеИлиРавноСуммеПолей_РасстояниеОтПолаДоКонструктива_И_ВысотаКонструктива_.GetLocalizedString());
					return;
				}

				if (_wpHeight + _wpPosHeight >= value)
				{
					CwPlatform.ResolveNotNull<Platform.PlatformIfaces.IMessageBox>().Show(ScsAddinLocalizationDictionary.ЗначенияПоля_РасстояниеОтПолаДоГоризональногоУчасткаСоединенийГоризонтальнойПодсистемы_СамыйНижнийУчасток_неМожетБытьМеньшеИлиРавноСуммеПолей_РасстояниеОтПолаДоРабочегоМеста_И_ВысотаРабочегоМеста_.GetLocalizedString());
					return;
				}

				DefaultHorizontalThread1PosSer = value;
			}
		}

		/// <summary>
		/// Serialized under the plain name DefaultHorizontalThread1Pos, so a stored value is read
		/// and written here without the cross-checks of the grid-facing property.
		/// </summary>
		[ItemPropertySerializable(Name = "DefaultHorizontalThread1Pos")]
		public double DefaultHorizontalThread1PosSer { get; set; }

		[Property(Text = ScsAddinLocalizationDictionary.РасстояниеДоПервогоВертикальногоУчасткаДляСтояка,
			Category = StudioKitLocalizationDictionary.Annotations)]
		[PropertyOrder(70)]
		[ColumnInfo(Name = "VerticalThread1PosInPipe")]
		[ItemPropertySerializable]
		public double VerticalThread1PosInPipe
		{
			get
			{
				// Like the other spacing values, it starts at 0 until SetDefault or
				// deserialization fills it, since the setter cannot store 0 itself.
				return _verticalThread1PosInPipe;
			}
			set
			{
				if (value <= 0)
				{
					return;
				}

				_verticalThread1PosInPipe = value;
			}
		}

		[Property(Text = ScsAddinLocalizationDictionary.РастояниеМеждуВертикальнымиУчасткамиСоединений,
			Category = StudioKitLocalizationDictionary.Annotations)]
		[PropertyOrder(90)]
		[ColumnInfo(Name = "VerticalThreadDistance")]
		[ItemPropertySerializable]
		public double VerticalThreadDistance
		{
			get
			{
				return _verticalThreadDistance;
			}
			set
			{
				// Spacing must be strictly positive; rejected input is ignored without a message.
				if (value <= 0)
				{
					return;
				}

				_verticalThreadDistance = value;
			}
		}

		[Property(Text = ScsAddinLocalizationDictionary.РастояниеМеждуГоризонтальнымиУчасткамиСоединений,
			Category = StudioKitLocalizationDictionary.Annotations)]
		[PropertyOrder(91)]
		[ColumnInfo(Name = "HorizontalThreadDistance")]
		[ItemPropertySerializable]
		public double HorizontalThreadDistance
		{
			get
			{
				return _horizontalThreadDistance;
			}
			set
			{
				// Strictly positive only; this spacing is multiplied by 7 in FloorHeight, so it
				// directly changes the floor height.
				if (value <= 0)
				{
					return;
				}

				_horizontalThreadDistance = value;
			}
		}

		/// <summary>
		/// Backing fields for the validated setters above and below. SetDefault assigns them
		/// directly, bypassing those setters.
		/// </summary>
		private double _verticalThread1PosInPipe;
		private double _verticalThreadDistance;
		private double _horizontalThreadDistance;
		private double _wpHeight;
		private double _wpPosHeight;
		private double _pipeBoxDistance;

		[Property(Text = ScsAddinLocalizationDictionary.ВысотаКонструктива,
			Category = StudioKitLocalizationDictionary.Annotations,
			Description = ScsAddinLocalizationDictionary.СуммаПолей_РасстояниеОтПолаДоКонструктива_И_ВысотаКонструктива_НеМожетБытьБольшеИлиРавнаЗначениюПоля_РасстояниеОтПолаДоГоризональногоУчасткаСоединенийГоризонтальнойПодсистемы_СамыйНижнийУчасток_)]
		[PropertyOrder(100)]
		[ColumnInfo(Name = "BoxHeight")]
		public double BoxHeight
		{
			get
			{
				return BoxHeightSer;
			}
			// The box must be positive, and its top edge (height plus floor offset) must stay
			// strictly below DefaultHorizontalThread1Pos. For example, with an offset of 2.5 and a
			// threshold of 45, a height of 42.5 is rejected because 42.5 + 2.5 = 45.
			set
			{
				if (value <= 0)
				{
					return;
				}

				if (value + BoxPosHeightSer >= DefaultHorizontalThread1Pos)
				{
					CwPlatform.ResolveNotNull<Platform.PlatformIfaces.IMessageBox>().Show(ScsAddinLocalizationDictionary.СуммаПолей_РасстояниеОтПолаДоКонструктива_И_ВысотаКонструктива_НеМожетБытьБольшеИлиРавнаЗначениюПоля_РасстояниеОтПолаДоГоризональногоУчасткаСоединенийГоризонтальнойПодсистемы_СамыйНижнийУчасток_.GetLocalizedString());
					return;
				}

				BoxHeightSer = value;
			}
		}

		/// <summary>
		/// Serialized under the name BoxHeight, so loading restores the value without running the
		/// check against DefaultHorizontalThread1Pos.
		/// </summary>
		[ItemPropertySerializable(Name = "BoxHeight")]
		public double BoxHeightSer { get; set; }

		/// <summary>
		/// The initializers equal the SetDefault values, so these two widths are usable even before
		/// SetDefault runs.
		/// </summary>
		private double _boxWidth = 16;
		private double _wpWidth = 8;
		[Property(Text = ScsAddinLocalizationDictionary.МинимальнаяШиринаКонструктива,
			Category = StudioKitLocalizationDictionary.Annotations)]
		[PropertyOrder(101)]
		[ColumnInfo(Name = "BoxWidth")]
		[ItemPropertySerializable]
		public double BoxWidth
		{
			get
			{
				return _boxWidth;
			}
			set
			{
				// Unlike the height setters, zero is accepted here; only negative widths are
				// ignored.
				if (value < 0)
				{
					return;
				}

				_boxWidth = value;
			}
		}

		[Property(Text = ScsAddinLocalizationDictionary.РасстояниеОтПолаДоКонструктива,
			Category = StudioKitLocalizationDictionary.Annotations,
			Description = ScsAddinLocalizationDictionary.СуммаПолей_РасстояниеОтПолаДоКонструктива_И_ВысотаКонструктива_НеМожетБытьБольшеИлиРавнаЗначениюПоля_РасстояниеОтПолаДоГоризональногоУчасткаСоединенийГоризонтальнойПодсистемы_СамыйНижнийУчасток_)]
		[PropertyOrder(102)]
		[ColumnInfo(Name = "BoxPosHeight")]
		public double BoxPosHeight
		{
			get
			{
				return BoxPosHeightSer;
			}
			// Mirror of the BoxHeight check: the offset plus the stored box height must stay
			// strictly below DefaultHorizontalThread1Pos.
			set
			{
				if (value <= 0)
				{
					return;
				}

				if (value + BoxHeightSer >= DefaultHorizontalThread1Pos)
				{
					CwPlatform.ResolveNotNull<Platform.PlatformIfaces.IMessageBox>().Show(ScsAddinLocalizationDictionary.СуммаПолей_РасстояниеОтПолаДоКонструктива_И_ВысотаКонструктива_НеМожетБытьБольшеИлиРавнаЗначениюПоля_РасстояниеОтПолаДоГоризональногоУчасткаСоединенийГоризонтальнойПодсистемы_СамыйНижнийУчасток_.GetLocalizedString());
					return;
				}

				BoxPosHeightSer = value;
			}
		}

		/// <summary>
		/// Serialized under the name BoxPosHeight; like BoxHeightSer, it takes values without
		/// validation.
		/// </summary>
		[ItemPropertySerializable(Name = "BoxPosHeight")]
		public double BoxPosHeightSer { get; set; }

		[PropertyOrder(110)]
		[Property(Text = ScsAddinLocalizationDictionary.ВысотаРабочегоМеста,
			Category = StudioKitLocalizationDictionary.Annotations,
			Description = ScsAddinLocalizationDictionary.СуммаЗначенийПолей_РасстояниеОтПолаДоРабочегоМеста_И_ВысотаРабочегоМеста_НеМожетБытьБольшеИлиРавнаЗначениюПоля_РасстояниеОтПолаДоГоризональногоУчасткаСоединенийГоризонтальнойПодсистемы_СамыйНижнийУчасток_)]
		[ColumnInfo(Name = "WpHeight")]
		[ItemPropertySerializable]
		public double WpHeight
		{
			get
			{
				return _wpHeight;
			}
			// The serialized property here is the validated one itself, and the check uses the raw
			// _wpPosHeight field together with DefaultHorizontalThread1Pos. With the defaults
			// (offset 2.5, threshold 45), a value of 42.5 or more is rejected.
			set
			{
				if (value <= 0)
				{
					return;
				}

				if (value + _wpPosHeight >= DefaultHorizontalThread1Pos)
				{
					CwPlatform.ResolveNotNull<Platform.PlatformIfaces.IMessageBox>().Show(ScsAddinLocalizationDictionary.СуммаЗначенийПолей_РасстояниеОтПолаДоРабочегоМеста_И_ВысотаРабочегоМеста_НеМожетБытьБольшеИлиРавнаЗначениюПоля_РасстояниеОтПолаДоГоризональногоУчасткаСоединенийГоризонтальнойПодсистемы_СамыйНижнийУчасток_.GetLocalizedString());
					return;
				}

				_wpHeight = value;
			}
		}

		[PropertyOrder(111)]
		[Property(Text = ScsAddinLocalizationDictionary.МинимальнаяШиринаРабочегоМеста,
			Category = StudioKitLocalizationDictionary.Annotations)]
		[ColumnInfo(Name = "WpWidth")]
		[ItemPropertySerializable]
		public double WpWidth
		{
			get
			{
				return _wpWidth;
			}
			set
			{
				// Zero is allowed; only negative widths are ignored.
				if (value < 0)
				{
					return;
				}

				_wpWidth = value;
			}
		}

		[PropertyOrder(120)]
		[Property(Text = ScsAddinLocalizationDictionary.РасстояниеОтПолаДоРабочегоМеста,
			Category = StudioKitLocalizationDictionary.Annotations,
			Description = ScsAddinLocalizationDictionary.СуммаЗначенийПолей_РасстояниеОтПолаДоРабочегоМеста_И_ВысотаРабочегоМеста_НеМожетБытьБольшеИлиРавнаЗначениюПоля_РасстояниеОтПолаДоГоризональногоУчасткаСоединенийГоризонтальнойПодсистемы_СамыйНижнийУчасток_)]
		[ColumnInfo(Name = "WpPosHeight")]
		[ItemPropertySerializable]
		public double WpPosHeight
		{
			get
			{
				return _wpPosHeight;
			}
			// Same rule as WpHeight from the other side: offset plus height must stay strictly
			// below DefaultHorizontalThread1Pos.
			set
			{
				if (value <= 0)
				{
					return;
				}

				if (value + _wpHeight >= DefaultHorizontalThread1Pos)
				{
					CwPlatform.ResolveNotNull<Platform.PlatformIfaces.IMessageBox>().Show(ScsAddinLocalizationDictionary.СуммаЗначенийПолей_РасстояниеОтПолаДоРабочегоМеста_И_ВысотаРабочегоМеста_НеМожетБытьБольшеИлиРавнаЗначениюПоля_РасстояниеОтПолаДоГоризональногоУчасткаСоединенийГоризонтальнойПодсистемы_СамыйНижнийУчасток_.GetLocalizedString());
					return;
				}

				_wpPosHeight = value;
			}
		}

		[PropertyOrder(150)]
		[Property(Text = ScsAddinLocalizationDictionary.РасстояниеОтМежэтажногоСтоякаДоШкафа,
			Category = StudioKitLocalizationDictionary.Annotations)]
		[ColumnInfo(Name = "PipeBoxDistance")]
		[ItemPropertySerializable]
		public double PipeBoxDistance
		{
			get
			{
				return _pipeBoxDistance;
			}
			set
			{
				// Zero or negative distances are ignored without a message.
				if (value <= 0)
				{
					return;
				}

				_pipeBoxDistance = value;
			}
		}

		/// <summary>
		/// The seven Thread properties are not serialized as objects; their contents persist
		/// through the flat LayerNameN, WidthN and ThreadColorN accessors further down.
		/// </summary>
		[PropertyOrder(1)]
		[Property(Text = ScsAddinLocalizationDictionary.РМ_ПанельШкафа_медь_, Category = WireCommonLocalizationDictionary.Schemas)]
		public Thread Thread1 { get; set; } = new Thread();

		[PropertyOrder(2)]
		[Property(Text = ScsAddinLocalizationDictionary.РМ_ПанельШкафа_оптика_, Category = WireCommonLocalizationDictionary.Schemas)]
		public Thread Thread2 { get; set; } = new Thread();

		[PropertyOrder(3)]
		[Property(Text = ScsAddinLocalizationDictionary.РМ_МодульТел_Кросса, Category = WireCommonLocalizationDictionary.Schemas)]
		public Thread Thread3 { get; set; } = new Thread();

		[PropertyOrder(4)]
		[Property(Text = ScsAddinLocalizationDictionary.Панель_Панель_медь_, Category = WireCommonLocalizationDictionary.Schemas)]
		public Thread Thread4 { get; set; } = new Thread();

		[PropertyOrder(5)]
		[Property(Text = ScsAddinLocalizationDictionary.Панель_Панель_оптика_, Category = WireCommonLocalizationDictionary.Schemas)]
		public Thread Thread5 { get; set; } = new Thread();

		[PropertyOrder(6)]
		[Property(Text = ScsAddinLocalizationDictionary.Панель_МодульТел_Кросса, Category = WireCommonLocalizationDictionary.Schemas)]
		public Thread Thread6 { get; set; } = new Thread();

		[PropertyOrder(7)]
		[Property(Text = ScsAddinLocalizationDictionary.МодульТел_Кросса_МодульТел_Кросса, Category = WireCommonLocalizationDictionary.Schemas)]
		public Thread Thread7 { get; set; } = new Thread();

		/// <summary>
		/// Returns a new array on every call in the order Thread1 to Thread7; replacing an element
		/// of the array does not change the Thread properties.
		/// </summary>
		public Thread[] Threads
		{
			get
			{
				return new[]
				{
					Thread1,
					Thread2,
					Thread3,
					Thread4,
					Thread5,
					Thread6,
					Thread7
				};
			}
		}

		/// <summary>
		/// Built lazily on first access to Layers and never rebuilt afterwards, including by
		/// SetDefault.
		/// </summary>
		private List<AcadSystemLayer> _layers;

		public List<AcadSystemLayer> Layers
		{
			// Creates one AcadSystemLayer per thread, in Threads order. Edits made to the threads
			// after the first read are not reflected in the returned list.
			get
			{
				if (_layers == null)
				{
					_layers = new List<AcadSystemLayer>();
					for (var i = 0; i < Threads.Length; ++i)
					{
						_layers.Add(new AcadSystemLayer(Threads[i].LayerName, Threads[i].ThreadColor, true, Threads[i].Width));
					}
				}

				return _layers;
			}
		}

		/// <summary>
		/// Flat accessors like this one let the serializer store each thread's layer, weight and
		/// color under their own names (LayerName1, Width1, ThreadColor1, and so on up to 7) by
		/// reading and writing through the matching Thread object.
		/// </summary>
		[ColumnInfo(Name = "LayerName1")]
		[ItemPropertySerializable]
		public string LayerName1
		{
			get
			{
				return Thread1.LayerName;
			}
			set
			{
				// Goes through Thread.LayerName, so stored names are trimmed on load as well.
				Thread1.LayerName = value;
			}
		}

		[ColumnInfo(Name = "Width1")]
		[ItemPropertySerializable]
		public LineWeigh Width1
		{
			get
			{
				return Thread1.Width;
			}
			set
			{
				Thread1.Width = value;
			}
		}

		[ColumnInfo(Name = "ThreadColor1")]
		[ItemPropertySerializable]
		public CwColor ThreadColor1
		{
			get
			{
				return Thread1.ThreadColor;
			}
			set
			{
				Thread1.ThreadColor = value;
			}
		}

		[ColumnInfo(Name = "LayerName2")]
		[ItemPropertySerializable]
		public string LayerName2
		{
			get
			{
				return Thread2.LayerName;
			}
			set
			{
				Thread2.LayerName = value;
			}
		}

		[ColumnInfo(Name = "Width2")]
		[ItemPropertySerializable]
		public LineWeigh Width2
		{
			get
			{
				return Thread2.Width;
			}
			set
			{
				Thread2.Width = value;
			}
		}

		[ColumnInfo(Name = "ThreadColor2")]
		[ItemPropertySerializable]
		public CwColor ThreadColor2
		{
			get
			{
				return Thread2.ThreadColor;
			}
			set
			{
				Thread2.ThreadColor = value;
			}
		}

		[ColumnInfo(Name = "LayerName3")]
		[ItemPropertySerializable]
		public string LayerName3
		{
			get
			{
				return Thread3.LayerName;
			}
			set
			{
				Thread3.LayerName = value;
			}
		}

		[ColumnInfo(Name = "Width3")]
		[ItemPropertySerializable]
		public LineWeigh Width3
		{
			get
			{
				return Thread3.Width;
			}
			set
			{
				Thread3.Width = value;
			}
		}

		[ColumnInfo(Name = "ThreadColor3")]
		[ItemPropertySerializable]
		public CwColor ThreadColor3
		{
			get
			{
				return Thread3.ThreadColor;
			}
			set
			{
				Thread3.ThreadColor = value;
			}
		}

		[ColumnInfo(Name = "LayerName4")]
		[ItemPropertySerializable]
		public string LayerName4
		{
			get
			{
				return Thread4.LayerName;
			}
			set
			{
				Thread4.LayerName = value;
			}
		}

		[ColumnInfo(Name = "Width4")]
		[ItemPropertySerializable]
		public LineWeigh Width4
		{
			get
			{
				return Thread4.Width;
			}
			set
			{
				Thread4.Width = value;
			}
		}

		[ColumnInfo(Name = "ThreadColor4")]
		[ItemPropertySerializable]
		public CwColor ThreadColor4
		{
			get
			{
				return Thread4.ThreadColor;
			}
			set
			{
				Thread4.ThreadColor = value;
			}
		}

		[ColumnInfo(Name = "LayerName5")]
		[ItemPropertySerializable]
		public string LayerName5
		{
			get
			{
				return Thread5.LayerName;
			}
			set
			{
				Thread5.LayerName = value;
			}
		}

		[ColumnInfo(Name = "Width5")]
		[ItemPropertySerializable]
		public LineWeigh Width5
		{
			get
			{
				return Thread5.Width;
			}
			set
			{
				Thread5.Width = value;
			}
		}

		[ColumnInfo(Name = "ThreadColor5")]
		[ItemPropertySerializable]
		public CwColor ThreadColor5
		{
			get
			{
				return Thread5.ThreadColor;
			}
			set
			{
				Thread5.ThreadColor = value;
			}
		}

		[ColumnInfo(Name = "LayerName6")]
		[ItemPropertySerializable]
		public string LayerName6
		{
			get
			{
				return Thread6.LayerName;
			}
			set
			{
				Thread6.LayerName = value;
			}
		}

		[ColumnInfo(Name = "Width6")]
		[ItemPropertySerializable]
		public LineWeigh Width6
		{
			get
			{
				return Thread6.Width;
			}
			set
			{
				Thread6.Width = value;
			}
		}

		[ColumnInfo(Name = "ThreadColor6")]
		[ItemPropertySerializable]
		public CwColor ThreadColor6
		{
			get
			{
				return Thread6.ThreadColor;
			}
			set
			{
				Thread6.ThreadColor = value;
			}
		}

		[ColumnInfo(Name = "LayerName7")]
		[ItemPropertySerializable]
		public string LayerName7
		{
			get
			{
				return Thread7.LayerName;
			}
			set
			{
				Thread7.LayerName = value;
			}
		}

		[ColumnInfo(Name = "Width7")]
		[ItemPropertySerializable]
		public LineWeigh Width7
		{
			get
			{
				return Thread7.Width;
			}
			set
			{
				Thread7.Width = value;
			}
		}

		[ColumnInfo(Name = "ThreadColor7")]
		[ItemPropertySerializable]
		public CwColor ThreadColor7
		{
			get
			{
				return Thread7.ThreadColor;
			}
			set
			{
				Thread7.ThreadColor = value;
			}
		}

		public override void SetEmptyDataToDefault()
		{
		}

		/// <summary>
		/// Writes fields and Ser properties directly instead of going through the validated
		/// setters, so no cross-check or message box fires whatever order the values are set in.
		/// The defaults satisfy the checks: both box top 22.5 and workplace top 10 are below 45.
		/// </summary>
		public override void SetDefault()
		{
			_startFloorHeight = 50;
			DefaultLineColumnWidth = 30;
			DefaultHorizontalThread1PosSer = 45;
			_verticalThread1PosInPipe = 6;
			_horizontalThreadDistance = 1.25;
			_verticalThreadDistance = 1.25;
			BoxHeightSer = 20;
			BoxPosHeightSer = 2.5;
			_wpHeight = 7.5;
			_wpPosHeight = 2.5;
			_pipeBoxDistance = 5;
			_boxWidth = 16;
			_wpWidth = 8;

			// Every thread gets the same default weight and a distinct layer name and color.
			Thread1.LayerName = "WP_PANEL_TP";
			Thread1.Width = LineWeigh.Weigh20;
			Thread1.ThreadColor = CwColors.Chocolate;

			Thread2.LayerName = "WP_PANEL_OPTIC";
			Thread2.Width = LineWeigh.Weigh20;
			Thread2.ThreadColor = CwColors.DodgerBlue;

			Thread3.LayerName = "WP_CROSS";
			Thread3.Width = LineWeigh.Weigh20;
			Thread3.ThreadColor = CwColors.Gold;

			Thread4.LayerName = "PANEL_PANEL_TP";
			Thread4.Width = LineWeigh.Weigh20;
			Thread4.ThreadColor = CwColors.Red;

			Thread5.LayerName = "PANEL_PANEL_OPTIC";
			Thread5.Width = LineWeigh.Weigh20;
			Thread5.ThreadColor = CwColors.Cyan;

			Thread6.LayerName = "PANEL_CROSS";
			Thread6.Width = LineWeigh.Weigh20;
			Thread6.ThreadColor = CwColors.Indigo;

			Thread7.LayerName = "CROSS_CROSS";
			Thread7.Width = LineWeigh.Weigh20;
			Thread7.ThreadColor = CwColors.DarkOrchid;
		}
	}
}
