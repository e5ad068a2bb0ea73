/*
 * Represents a gutter in a mount system as a serializable tree item that holds the chosen gutter,
 * its joint-element configuration, completion type and fire-resistance settings. Gutter and
 * configuration are kept consistent by series: the Gutter setter clears a mismatched
 * configuration, and ConfigurationFilter applies the same rule to candidates, both skipping it in
 * calculator and viewer applications. Label and LevelName come from a DbGcSystemPlain parent,
 * while the fitting-check command needs a DbGcMountSystem grandparent. That command links the
 * mount system through the adaptor service, then shows GutterFittings in a modal form.
 */
using System.Collections.Generic;
using System.Windows;
using Prisarix.CAE.Model.Localization;
using Prisarix.Data;
using Prisarix.Data.Forms.Design;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.AutoFit;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbAccessories;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using static Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Studio.Utils;

namespace Prisarix.SCS
{
	[Studio.Reflection.ItemSerializable]
	public sealed class DbGcSystemGutter : DbGcMsPart
	{
		/// <summary>
		/// This is static, so one value is shared by every instance in the process; it starts as
		/// true.
		/// </summary>
		public static bool AutomaticallyCalculateJoint { get; set; } = true;

		private readonly IGcDbAdaptorService _gcDbAdaptorService;

		private DbScsGcSeriaConfigiration _configuration;

		private DbScsGutterCanal _gutter;

		public DbGcSystemGutter(IGcDbAdaptorService gcDbAdaptorService)
			: base()
		{
			_gcDbAdaptorService = gcDbAdaptorService;
		}

		/// <summary>
		/// Used when no service is supplied. It resolves IGcDbAdaptorService from the platform
		/// container and delegates to the main constructor.
		/// </summary>
		public DbGcSystemGutter()
			: this(CwPlatform.ResolveNotNull<IGcDbAdaptorService>())
		{
		}

		public string Label
		{
			get
			{
				// Returns empty when the parent is missing or is not a DbGcSystemPlain.
				var mountSystem = Parent as DbGcSystemPlain;
				if (mountSystem != null)
				{
					return mountSystem.Label;
				}

				return string.Empty;
			}
		}

		public string LevelName
		{
			get
			{
				// The null-conditional yields null both when the parent is not a DbGcSystemPlain
				// and when it has no KnotLevel; either way the name is empty.
				var level = (Parent as DbGcSystemPlain)?.KnotLevel;
				if (level != null)
				{
					return level.Text;
				}

				return string.Empty;
			}
		}

		public override string Text
		{
			get 
			{
				// With a gutter set, the Лоток__0_ format receives the gutter's DbName as its {0}
				// argument. Without one, the plain Лоток caption is returned.
				if (Gutter != null)
				{
					return string.Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.Лоток__0_), Gutter.DbName);
				}

				return LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.Лоток); 
			}
		}

		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
		[PropertyOrder(101)]
		[Reflection.Property(
			Text = WireCommonLocalizationDictionary.КонфигурацияСоединительныхЭлементов,
			Category = PlatformLocalizationDictionary.ОсновныеПараметры,
			EditorType = typeof(DbEditorExistObjectFiltred<ConfigurationFilterSelector>),
			HasResetMenuItem = true)]
		public DbScsGcSeriaConfigiration Configuration
		{
			get
			{
				return _configuration;
			}

			set
			{
				// Assigning the same reference returns early, so OnTextChanged fires only on a
				// real change, including a change to null.
				if (ReferenceEquals(_configuration, value))
				{
					return;
				}

				_configuration = value;
				OnTextChanged();
			}
		}

		public bool ConfigurationFilter(DbScsGcSeriaConfigiration config)
		{
			// Returns true to keep a configuration and false to drop it. Every configuration
			// passes when no gutter is chosen, in the calculator or viewer application, or when
			// the configuration names no series.
			if (Gutter == null)
			{
				return true;
			}

			if (ApplicationInformation.ApplicationType == ApplicationTypeEnum.Сalculator)
			{
				return true;
			}
			if (ApplicationInformation.ApplicationType == ApplicationTypeEnum.Viewer)
			{
				return true;
			}

			if (string.IsNullOrEmpty(config.GutterSegment.GutterSeria))
			{
				return true;
			}

			// проверяется совпадение серий, в конфигурации указана такая серия
			if (config.GutterSegment.GutterSeria == Gutter.DbSeries)
			{
				return true;
			}
			// нет совпадения
			return false;
		}
		
		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
		[PropertyOrder(100)]
		[Reflection.Property(
			Text = WireCommonLocalizationDictionary.Лоток,
			Category = PlatformLocalizationDictionary.ОсновныеПараметры,
			EditorType = typeof(DbEditorExistObjectNotFiltred),
			HasResetMenuItem = true)]
		public DbScsGutterCanal Gutter 
		{ 
			get
			{
				return _gutter;
			}
		
			set
			{
				_gutter = value;
				// Mirrors ConfigurationFilter. The stored configuration is dropped only when both
				// sides are set, the application is neither calculator nor viewer, the
				// configuration names a series, and that series differs from the new gutter's
				// DbSeries.
				if (Configuration != null && value != null && 
					ApplicationInformation.ApplicationType != ApplicationTypeEnum.Сalculator &&
					ApplicationInformation.ApplicationType != ApplicationTypeEnum.Viewer &&
					!string.IsNullOrEmpty(Configuration.GutterSegment.GutterSeria) &&
					value.DbSeries != Configuration.GutterSegment.GutterSeria)
				{
					// Clearing goes through the Configuration setter, which raises its own
					// OnTextChanged before the unconditional one below.
					Configuration = null;
				}
				
				OnTextChanged();
			}
		}

		[Reflection.Property(
			Text = WireCommonLocalizationDictionary.ТипКомплектации,
			Category = CaeModelLocalizationDictionary.Размещение),
		 PropertyOrder(201), 
		 DatabaseSerializable]
		/// <summary>
		/// Тип комплектации
		/// </summary>
		public DbGcStrightSegmentComplectType ComplectType { get; set; }

		[Reflection.Property(
			Text = WireCommonLocalizationDictionary.РежимОКЛ,
			Category = WireCommonLocalizationDictionary.ОКЛ),
		 PropertyOrder(106),
		 DatabaseSerializable]
		/// <summary>
		/// Режим огнестойкости
		/// </summary> 
		public FireProofCableMode FireProofMode { get; set; }

		[Reflection.Property(
			Text = WireCommonLocalizationDictionary.ОКЛ,
			Category = WireCommonLocalizationDictionary.ОКЛ,
			EditorType = typeof(DbEditorExistObjectNotFiltred),
			HasResetMenuItem = true),
		 PropertyOrder(107),
		 DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject),
		 DynamicPropertyFilter(typeof(IsGcFireProofCableSystem))]		
		/// <summary>
		/// Тип системы ОКЛ
		/// </summary>
		public FireProofCableSystem FireProofCableSystem { get; set; }

		/// <summary>
		/// Тип системы ОКЛ
		/// </summary>
		public FireProofCableSystem FireProofCableSystemProp
		{
			get
			{
				// Mode NONE hides the system by returning null. The stored FireProofCableSystem is
				// left unchanged and is exposed again once a mode is set.
				if (FireProofMode == FireProofCableMode.NONE)
				{
					return null;
				}
				return FireProofCableSystem;
			}
		}

		/// <summary>
		/// Аксессуары каретка лотка или часть лотка от угла до угла
		/// </summary>
		public SystemGutterFittings GutterFittings { get; set; }

		public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
		{
			var list = new List<ContextMenuCommandItem>();

			// Base items come first, followed by the fitting-check command.
			list.AddRange(base.GetMenuItems(isReadOnly));

			// The command is offered only for an editable item whose grandparent is a
			// DbGcMountSystem.
			if (MountSystem != null && !isReadOnly)
			{
				var menu = new ContextMenuCommandItem("_checkFittingAutoselection", null, null, null);
				menu.Text = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.ПроверитьПодборСоединительныхЭлементов);
				menu.Image = Prisarix.ObjectLib.WireCommon.Db.Images.ChooseButton;
				menu.ClickDelegate = LinkItemClick;
				list.Add(menu);
			}
			return list;
		}

		private void LinkItemClick(MenuItemClickEventArgs eventArgs)
		{
			// The mount system is linked through the adaptor service before the dialog is built,
			// so the link call completes before GutterFittings is shown.
			_gcDbAdaptorService.LinkToDbGc(MountSystem);

			var fittingForm = new UppForm
			{
				Text = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.ПроверкаПодбораСоединительныхЭлементов),
				Upp = { ShowToolStrip = false },
			};
			// The form shows GutterFittings with its toolbar hidden, modally over the platform
			// dialog stack.
			fittingForm.SelectObject(GutterFittings);
			fittingForm.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
		}

		private DbGcMountSystem MountSystem
		{
			get
			{
				// Looks two levels up: the parent's parent must be a DbGcMountSystem, otherwise
				// the result is null.
				var parent = Parent;
				if (parent == null)
				{
					return null;
				}
				return parent.Parent as DbGcMountSystem;
			}
		}

		public override IEnumerable<System.Enum> Images
		{
			get
			{
				return new List<System.Enum>
				{
					Prisarix.ObjectLib.WireCommon.Db.Images.GcSystemGutter
				};
			}
		}
	}
}
