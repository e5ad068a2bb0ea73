/*
 * A remembered set of canal settings shown in the last-used menu: mount system, layer print flag
 * and line weight, fitting flag and height-change symbol data. ToString builds the menu caption
 * and GetToolTip the multi-line tooltip. Both fall back to the generic tray-parameters text when
 * no mount system is stored.
 */
using System.Text;
using Prisarix.Acad;
using Prisarix.Acad.FloatingPropertyPage;
using Prisarix.Graphic.DrawStyles;
using Prisarix.ObjectLib.Core.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS
{
	/// <summary>
	/// Класс-модель настройки последних выбранных параметров кабельного лотка.
	/// </summary>
	public sealed class LastUsedCanalOptionsItem : LastSelectedMenuItem
	{
		/// <summary>
		/// A null value means no symbol was stored; the UgoData getter then substitutes the
		/// default.
		/// </summary>
		private WoUgoData? _ugoData;

		/// <summary>
		/// Возвращает или устанавливает систему установки лотка.
		/// </summary>
		public DbCanalMountSystem CanalMountSystem { get; set; }

		/// <summary>
		/// Возвращает или устанавливает значение, определяющее возможность печати.
		/// </summary>
		public bool LayerIsPrintable { get; set; }

		/// <summary>
		/// Возвращает или устанавливает толщину линии.
		/// </summary>
		public LineWeigh LayerLineWeigh { get; set; }

		/// <summary>
		/// Возвращает или устанавливает фитинги.
		/// </summary>
		public bool? IsSetFitting { get; set; }

		/// <summary>
		/// Возвращает или устанавливает данные ugo.
		/// </summary>
		public WoUgoData? UgoData
		{
			get
			{
				// When nothing is stored, each read builds a new VerticalTraceOptions, which
				// resolves platform services, to look up the default symbol. That result is not
				// written back to _ugoData.
				if (_ugoData.HasValue == false)
				{
					VerticalTraceOptions v = new VerticalTraceOptions();
					return v.GetDefaultUgo();
				}

				return _ugoData;
			}

			set { _ugoData = value; }
		}

		/// <inheritdoc />
		public override string ToString()
		{
			// The caption is the mount system name, or the generic parameters text, followed by
			// the localized "last used" label in parentheses.
			return $"{(CanalMountSystem != null ? CanalMountSystem.DbName : WireCommonLocalizationDictionary.ПараметрыЛотка.GetLocalizedString())} ({WireCommonLocalizationDictionary.ПоследниеИспользуемые.GetLocalizedString()})";
		}

		/// <inheritdoc />
		protected override string GetToolTip()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat(ObjectLibCoreLocalizationDictionary.КНС__0_.GetLocalizedString(), CanalMountSystem != null ? CanalMountSystem.DbName : WireCommonLocalizationDictionary.ПараметрыЛотка.GetLocalizedString());

			// LayerName comes from the base class; the layer line appears only when a name is set.
			if (!string.IsNullOrEmpty(LayerName))
			{
				sb.AppendLine();
				sb.AppendFormat(ObjectLibCoreLocalizationDictionary.ИмяСлоя__0_.GetLocalizedString(), LayerName);
			}
			// The getter returns either the stored value or a non-nullable default converted to a
			// nullable one. This check therefore always passes and the symbol line is always
			// appended.
			if (UgoData.HasValue)
			{
				sb.AppendLine();
				sb.AppendFormat(ObjectLibCoreLocalizationDictionary.УгоПерепадаВысот__0_.GetLocalizedString(), UgoData.Value.UgoElemDesc);
			}
			// The fitting line appears only when the flag was recorded, shown as the localized Yes
			// or No.
			if (IsSetFitting.HasValue)
			{
				sb.AppendLine();
				sb.AppendFormat(ObjectLibCoreLocalizationDictionary.УстанавливатьФитинг__0_.GetLocalizedString(), IsSetFitting.Value ? PlatformLocalizationDictionary.Да.GetLocalizedString() : PlatformLocalizationDictionary.Нет.GetLocalizedString());
			}

			return sb.ToString();
		}
	}
}
