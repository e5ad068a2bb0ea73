/*
 * View-model base for a floating property page that edits the shared, singleton canal options. It
 * resolves a database proxy and a canal router service from the platform. It offers two toolbar
 * buttons: one takes parameters from an existing trace, the other picks a mount system from the
 * database. Trace read/write and last-used calls are forwarded to CanalOptions. The page listens
 * weakly for canal option changes; on each one it raises its property-grid image event and a
 * CanalOptions property change, so the grid refreshes the icon taken from the selected canal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Reflection;
using Prisarix.Acad;
using Prisarix.Acad.FloatingPropertyPage;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Module.TraceRouter;
using Prisarix.Data;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.ObjectLib.Core.Canals.CanalService;
using Prisarix.ObjectLib.Core.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Studio.Forms;
using Prisarix.Utils;

namespace Prisarix.SCS
{
	#region References

	#endregion References

	/// <summary>
	/// Класс-модель отображения свойств кабельного лотка с отображением в плавающем окне.
	/// </summary>
	public abstract class FloatingWindowCanalOptions : FloatingPropertyPageViewModel, IPropertyGridImageProvider, ICwWeakEventListener
	{
		#region Constructors

		/// <summary>
		/// Инициализирует новый экземпляр <see cref="FloatingWindowCanalOptions" />.
		/// </summary>
		protected FloatingWindowCanalOptions()
		{
			// Both services are resolved when a subclass is constructed, so the platform must be
			// able to supply them at that point.
			_databaseProxyComponent = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>();
			_scsCableCanalRouterService = CwPlatform.ResolveNotNull<IScsCableCanalRouterService>();
			// The weak listener lets the singleton options notify this page without holding a
			// strong reference to it. Notifications arrive in ReceiveWeakEvent.
			CanalOptionsChangedWeakEventManager.AddListener(CanalOptions, this);
		}


		#endregion Constructors

		#region Public Properties
		/// <summary>
		/// Возвращает параметры кабельного лотка.
		/// </summary>
		[SubProperty]
		public CanalOptions CanalOptions
		{
			// This always returns the process-wide singleton. Every page instance therefore edits
			// the same options object and sees changes made through any other page.
			get { return CanalOptions.Instance; }
		}

		#endregion Public Properties

		#region Protected Override Methods
		/// <inheritdoc />
		protected override IEnumerable<PropertyGridButtonCommandItem> GetToolStripItems()
		{
			List<PropertyGridButtonCommandItem> result = new List<PropertyGridButtonCommandItem>();

			PropertyGridButtonCommandItem form = new PropertyGridButtonCommandItem
			{
				AutomationId = "_getParamsFromCurrentTraceButton",
				Image = Images.hgw_commands_current,
				Text = ObjectLibCoreLocalizationDictionary.ПолучитьПараметрыИзСуществующейТрассы.GetLocalizedString(),
				ToolTip = ObjectLibCoreLocalizationDictionary.ПолучитьПараметрыИзСуществующейТрассы.GetLocalizedString()
			};
			// The handler passes its sender and arguments unchanged to the router service, which
			// performs the selection on the plan.
			form.Click += (s, e) =>
			{
				_scsCableCanalRouterService.InstanceOnPlanCanalSelection(s, e);
			};
			result.Add(form);

			PropertyGridButtonCommandItem f = new PropertyGridButtonCommandItem
			{
				AutomationId = "_selectFromDbButton",
				Image = Images.design_db_dbvalue,
				Text = ObjectLibCoreLocalizationDictionary.ВыбратьИзБД.GetLocalizedString(),
				ToolTip = ObjectLibCoreLocalizationDictionary.ВыбратьИзБД.GetLocalizedString()
			};

			f.Click += PickFromDb;
			result.Add(f);

			return result;

		}

		private void PickFromDb(object sender, PropertyGridButtonEventArg e)
		{
			// The predicate defines "used in the project". A null item, or a missing UsedCanals
			// list, lets everything through; otherwise only members of UsedCanals pass. The filter
			// checkbox starts checked. The last two arguments preselect the current canal by its
			// type and DbId, using -1 when no canal is selected.
			IDataObject item = _databaseProxyComponent.SelectDataObject<DbCanalMountSystem>(o =>
			{
				if (o == null || CanalOptions.Instance.UsedCanals == null)
				{
					return true;
				}

				return CanalOptions.Instance.UsedCanals.Contains(o);
			}, new UserSelectOptions
			{
				CanSelectFiltredItem = true,
				FilterText = ObjectLibCoreLocalizationDictionary.ОтображатьТолькоИспользуемыеВПроекте.GetLocalizedString(),
				InvertCheckBox = true,
				DefaultCheckBoxState = true
			}, CanalOptions.Instance.SelectedCanal?.GetType(), CanalOptions.Instance.SelectedCanal != null ? CanalOptions.Instance.SelectedCanal.DbId : -1);

			// The selection changes only when the result holds a DbCanalMountSystem. A cancelled
			// dialog or an object of another type leaves the current canal as it was.
			if ((item != null) && (item.Object != null))
			{
				DbCanalMountSystem ii = item.Object as DbCanalMountSystem;
				if (ii != null)
				{
					CanalOptions.Instance.SelectedCanal = ii;
				}
			}
		}
		#endregion Protected Override Methods

		private readonly IDatabaseProxyComponent _databaseProxyComponent;
		private readonly IScsCableCanalRouterService _scsCableCanalRouterService;

		#region Public Override Properties

		/// <inheritdoc />
		public override string Title
		{
			get { return Prisarix.ObjectLib.Core.Localization.ObjectLibCoreLocalizationDictionary.НастройкиТрассы.GetLocalizedString(); }
		}
		/// <inheritdoc />
		public override IEnumerable<LastSelectedMenuItem> LastUsedOptions
		{
			// The menu entries come from the shared LastUsedCanalOptions singleton, so all pages
			// show the same history.
			get { return LastUsedCanalOptions.Instance.LastUsedOptionsItems; }
		}
		/// <inheritdoc />
		public override bool ShowLastUsedOptions
		{
			get
			{
				return true;
			}
		}
		/// <inheritdoc />
		public override void RemoveLastUsed(LastSelectedMenuItem lastUsedCanalOptionsItem)
		{
			// An item of any other type is ignored and nothing is removed.
			LastUsedCanalOptionsItem item = lastUsedCanalOptionsItem as LastUsedCanalOptionsItem;

			if (item != null)
			{
				LastUsedCanalOptions.Instance.RemoveData(item);
			}
		}


		#endregion Public Override Properties

		#region Trace Data

		/// <summary>
		/// Передает трассе параметры канала из общих настроек <see cref="CanalOptions" />.
		/// </summary>
		protected void SetDataToTrace(ITraceObject traceWo)
		{
			CanalOptions.SetDataToTrace(traceWo);
		}

		/// <summary>
		/// Читает параметры канала с объекта в общие настройки <see cref="CanalOptions" />.
		/// </summary>
		protected void GetParamsFromObject(IAcadObject obj)
		{
			CanalOptions.GetParamsFromObject(obj);
		}

		/// <summary>
		/// Сохраняет текущие параметры канала в пункт последних использованных настроек.
		/// </summary>
		protected void SetLastUsedData(LastSelectedMenuItem data)
		{
			CanalOptions.SetLastUsedData(data);
		}

		/// <summary>
		/// Восстанавливает параметры канала из пункта последних использованных настроек.
		/// </summary>
		protected void SetFromLastUsedData(LastUsedCanalOptionsItem data)
		{
			CanalOptions.SetFromLastUsedData(data);
		}

		#endregion

		#region IPropertyGridImageProvider Members

		/// <inheritdoc />
		public IImageSource PropertyGridImage
		{
			// The icon comes from the selected canal only if that canal implements
			// IPropertyGridImageProvider. It is null when no canal is selected or the canal
			// provides no image.
			get { return (CanalOptions.Instance.SelectedCanal as IPropertyGridImageProvider)?.PropertyGridImage; }
		}

		/// <inheritdoc />
		public event EventHandler PropertyGridImageChanged;
		private void InvokePropertyGridImageChanged()
		{
			if (PropertyGridImageChanged != null)
			{
				PropertyGridImageChanged(this, EventArgs.Empty);
			}
		}
		#endregion

		#region ICwWeakEventListener Members

		/// <inheritdoc />
		public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			// A canal option change refreshes the icon and the CanalOptions property. A route
			// option change refreshes the icon and TraceRouteOptions. Returning false tells any
			// other manager that the event was not handled. The constructor registers only with
			// the canal options manager.
			if (managerType == typeof(CanalOptionsChangedWeakEventManager))
			{
				InvokePropertyGridImageChanged();
				OnPropertyChanged("CanalOptions");
				return true;
			}

			if (managerType == typeof(RouteTraceOptionsChangedWeakEventManager))
			{
				InvokePropertyGridImageChanged();
				OnPropertyChanged("TraceRouteOptions");
				return true;
			}

			return false;
		}
		#endregion


	}
}
