/*
 * Floating page model for vertical canals. It adds the shared VerticalTraceOptions to the grid and
 * extends last-used handling with the height-change symbol. Trace writes and object reads go to
 * CanalOptions only; saving and restoring last-used data also copy the symbol between
 * VerticalTraceOptions and the item.
 */
using Prisarix.Acad;
using Prisarix.Acad.FloatingPropertyPage;
using Prisarix.CAE.Module;
using Prisarix.Kit.Editors;
using Prisarix.ObjectLib.Core.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.SCS
{
	#region References

	#endregion References

	/// <summary>
	/// Класс-модель вертикального лотка.
	/// </summary>
	[CategoryOrders(ObjectLibCoreLocalizationDictionary.ПараметрыУстановкиКНС, 1)]
	public class VerticalCanalOptions : FloatingWindowCanalOptions, ITraceDataSetter
	{
		#region Public Properties
		/// <summary>
		/// Возвращает параметры трасс.
		/// </summary>
		[SubProperty]
		public VerticalTraceOptions VerticalTraceOptions
		{
			get { return VerticalTraceOptions.Instance; }
		}

		#endregion Public Properties

		/// <inheritdoc />
		public virtual void SetDataToTrace(ITraceObject traceWo)
		{
			CanalOptions.SetDataToTrace(traceWo);
		}

		/// <inheritdoc />
		public virtual void GetParamsFromObject(IAcadObject obj)
		{
			CanalOptions.GetParamsFromObject(obj);
		}

		/// <inheritdoc />
		public virtual void SetLastUsedData(LastSelectedMenuItem data)
		{
			CanalOptions.SetLastUsedData(data);
			LastUsedCanalOptionsItem item = data as LastUsedCanalOptionsItem;
			if (item != null)
			{
				// The symbol is written after the common data, so the item also records the
				// current vertical symbol.
				item.UgoData = this.VerticalTraceOptions.VerticalTraceUgo;
			}
		}

		#region Methods
		/// <inheritdoc />
		public virtual void SetFromLastUsedData(LastUsedCanalOptionsItem data)
		{
			CanalOptions.SetFromLastUsedData(data);
			// UgoData never returns null, so restoring always overwrites the current symbol. When
			// the item stored none, the default symbol is used.
			if (data.UgoData != null)
			{
				this.VerticalTraceOptions.VerticalTraceUgo = data.UgoData.Value;
			}
		}

		/// <inheritdoc />
		public override void SetFromLastUsedData(LastSelectedMenuItem lastUsedCanalOptionsItem)
		{
			// Items of any other type are ignored, and the current settings stay as they are.
			LastUsedCanalOptionsItem item = lastUsedCanalOptionsItem as LastUsedCanalOptionsItem;
			if (item != null)
			{
				SetFromLastUsedData(item);
			}
		}
		#endregion Methods
	}
}
