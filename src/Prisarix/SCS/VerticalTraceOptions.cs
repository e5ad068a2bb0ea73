/*
 * Holds the height-change symbol (UGO) used for vertical traces and shares it through a lazily
 * created Instance. At construction it resolves the UGO type registry, the UGO base and the UGO
 * manager, then starts with the default symbol for ScsVericalTrace. The grid editor picks a symbol
 * from the UGO base dialog. ValidateVerticalTraceUgo falls back to the default when the stored
 * file symbol is no longer found. Every assignment raises VerticalUgoChanged.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Kit.Editors;
using Prisarix.ObjectLib.Core;
using Prisarix.ObjectLib.Core.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.SCS
{
	/// <summary>
	/// Класс-модель трассы.
	/// </summary>
	public class VerticalTraceOptions
	{
		private WoUgoData _verticalTraceUgo;
		private readonly IUgoTypes _ugoTypes;
		private readonly IUgoBaseComponent _ugoBaseComponent;
		private readonly IWoUgoManager _ugoManager;

		public VerticalTraceOptions()
		{
			_ugoTypes = CwPlatform.ResolveNotNull<IUgoTypes>();
			_ugoBaseComponent = CwPlatform.ResolveNotNull<IUgoBaseComponent>();
			_ugoManager = CwPlatform.ResolveNotNull<IWoUgoManager>();
			// The value is assigned through the setter, so VerticalUgoChanged is raised during
			// construction, before anyone can have subscribed.
			VerticalTraceUgo = GetDefaultUgo();
		}
		#region VerticalTraceUgo

		internal WoUgoData GetDefaultUgo()
		{
			var typeId = _ugoTypes.GetTypeId(typeof(ScsVericalTrace));

			// Takes the first UGO whose type id matches. If none matches, the result is
			// default(WoUgoData).
			return _ugoBaseComponent.UgoList.FirstOrDefault(ugo => ugo.UgoElemTypeId == typeId);
		}

		#region Static And Const

		private static VerticalTraceOptions _instance;

		/// <summary>
		/// Возвращает экземпляр объекта класса <see cref="VerticalTraceOptions" />
		/// </summary>
		public static VerticalTraceOptions Instance => _instance ?? (_instance = new VerticalTraceOptions());
		#endregion Static And Const

		/// <summary>
		/// Возникает при изменении УГО.
		/// </summary>
		public event EventHandler VerticalUgoChanged;
		private void InvokeVerticalUgoChanged()
		{
			if (VerticalUgoChanged != null)
			{
				VerticalUgoChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Возвращает или устанавливает данные УГО вертикального лотка.
		/// </summary>
		public WoUgoData VerticalTraceUgo
		{
			get { return _verticalTraceUgo; }
			set
			{
				_verticalTraceUgo = value;
				InvokeVerticalUgoChanged();
			}
		}

		/// <summary>
		/// Возвращает или устанавливает значение, определяющее УГО вертикального лотка.
		/// </summary>
		[PropertyOrder(4)]
		[Reflection.Property(Text = ObjectLibCoreLocalizationDictionary.УГОПерепадаВысот,
				Category = ObjectLibCoreLocalizationDictionary.ПараметрыУстановкиКНС,
				EditorType = typeof(SelectObjectEditor<VerticalTraceSelector>))]
		public string VerticalTraceUgoName
		{
			get { return VerticalTraceUgo.UgoElemDesc; }
			// The setter ignores input. The value changes only through SelectVerticalTraceUgoName,
			// which the grid's selector editor calls.
			set { }

		}

		[SuppressMessage("ReSharper", "RedundantStringFormatCall")]
		public object SelectVerticalTraceUgoName()
		{
			WoUgoData result;
			// If the dialog returns false, null is returned and the symbol stays unchanged.
			// Otherwise the symbol is stored, which raises the event, and its description is
			// returned for the grid cell.
			if (
				!_ugoBaseComponent.ShowUgoBase(out result, _ugoTypes.GetTypeId(typeof(ScsVericalTrace)), false, true))
			{
				return null;
			}

			VerticalTraceUgo = result;

			return result.UgoElemDesc;
		}

		/// <summary>
		/// Проверяет существование УГО. В случае отсутствия, установит значение по умолчанию.
		/// </summary>
		public void ValidateVerticalTraceUgo()
		{
			WoUgoData traceUgo = this.VerticalTraceUgo;
			// Symbols with an empty file name are not checked and stay as they are.
			if (!string.IsNullOrEmpty(traceUgo.FileName))
			{
				ObjectId id;
				_ugoManager.GetUgoId(out id, traceUgo.FileName, traceUgo.UgoName);

				// A null id means the symbol was not found in its file, so the default symbol
				// replaces it.
				if (id.IsNull)
				{
					this.VerticalTraceUgo = GetDefaultUgo();
				}
			}
		}

		#endregion VerticalTraceUgo
	}
}
