/*
 * Text element tied to a trace; its text, height, upside-down flag and layer rule are kept in
 * fields and mirrored to the drawing object's text data. Attach loads these fields from the
 * wrapper, and Save writes them back after the base save. Setters update the field first and write
 * through only when the object has a drawing id, so values set before placement reach the drawing
 * at the next Save. Wipeout, style and horizontal mode are not cached and are read and written on
 * the drawing each time.
 */
using System;
using System.ComponentModel;

using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Design;
using Prisarix.Acad.Interop.Enum;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Objects;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

using PropertyAttribute = Prisarix.Reflection.PropertyAttribute;

namespace Prisarix.Acad;

[Serializable]
[CategoryOrders(CadToolwareLocalizationDictionary.ХарактеристикиТекста, 1, PlatformLocalizationDictionary.ОбъектСхемыУГО_Элемент, 2)]
public class AcadTextElement : TraceDependentObject, ITextElement
{
	/// <summary>
	/// Style name whose text height, taken from the report service, is the default size for
	/// elements built with the one-argument constructor.
	/// </summary>
	public const string TextElementStyle = "TEXT_ELEMENT_STYLE";

	private double _textSize;
	private NoteLayerRule _noteLayerRule;
	private bool _isTextUp;

	public const int Version = 3;

	public AcadTextElement(IAcadNet net)
		: this(net, CwPlatform
			.ResolveNotNull<IAcadReportService>()
			.GetTextHeight(TextElementStyle))
	{
	}

	/// <summary>
	/// The field initializer runs before either constructor body, so a new element starts with the
	/// localized default text until Attach or the Text setter replaces it.
	/// </summary>
	private string _text = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Элемент_схемы);
	public AcadTextElement(IAcadNet net, double defTextSize)
		: base(net)
	{
		_textSize = defTextSize;
	}

	public override void Attach(IWsWoWrapper wo)
	{
		base.Attach(wo);
		_text = wo.WoTextElement.ElementText;
		_textSize = wo.WoTextElement.ElementTextSize;
		_isTextUp = wo.WoTextElement.ElementTextUp;
		_noteLayerRule = wo.WoTextElement.NoteLayerRule;
	}

	protected override string GetTooltipString()
	{
		return string.Format(CadToolwareLocalizationDictionary.ТекстовыйЭлемент__0_.GetLocalizedString(), Text);
	}

	public override void Save()
	{
		base.Save();
		SaveElementTextData();
	}

	private void SaveElementTextData()
	{
		if (AcId.IsNull)
		{
			return;
		}

		using IObjectData objData = GetDataAccess();
		objData.WoTextElement.ElementText = _text;
		objData.WoTextElement.ElementTextSize = _textSize;
		objData.WoTextElement.ElementTextUp = _isTextUp;
		objData.WoTextElement.NoteLayerRule = _noteLayerRule;
	}

	[PropertyOrder(120)]
	[PropertyAttribute(Text = CadToolwareLocalizationDictionary.ВысотаТекста_Мм, Category = CadToolwareLocalizationDictionary.ХарактеристикиТекста)]
	public double TextSize
	{
		get => _textSize;
		set
		{
			// Zero and negative heights are ignored, so setting 0 or -2.5 leaves the previous size
			// in place.
			if (value <= 0)
			{
				return;
			}

			_textSize = value;

			if (AcId.IsNull)
			{
				return;
			}

			// Write failures are logged, not thrown; the field keeps the new value and Save tries
			// the write again.
			try
			{
				using (IObjectData objData = GetDataAccess())
				{
					objData.WoTextElement.ElementTextSize = _textSize;
				}
			}
			catch (Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
		}
	}

	[PropertyOrder(125)]
	[PropertyAttribute(Text = PlatformLocalizationDictionary.Подложка, Category = CadToolwareLocalizationDictionary.ХарактеристикиТекста)]
	public bool IsWipeout
	{
		get
		{
			bool retTemp = false;

			// Without a drawing id there is nothing to read, so the flag reports false.
			if (AcId.IsNull)
			{
				return false;
			}

			try
			{
				using (IObjectData objData = GetDataAccess())
				{
					retTemp = objData.WoTextElement.ElementWipeout;
				}
			}
			catch (Exception ex)
			{
				ExceptionLogger.Log(ex);
			}

			return retTemp;
		}
		set
		{
			if (AcId.IsNull)
			{
				return;
			}

			try
			{
				using (IObjectData objData = GetDataAccess())
				{
					objData.WoTextElement.ElementWipeout = value;
				}
			}
			catch (Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
		}
	}

	[PropertyOrder(110)]
	[PropertyAttribute(Text = CadToolwareLocalizationDictionary.Текст, Category = CadToolwareLocalizationDictionary.ХарактеристикиТекста)]
	public string Text
	{
		get => _text;
		set
		{
			_text = value;

			if (AcId.IsNull)
			{
				return;
			}

			try
			{
				using (IObjectData objData = GetDataAccess())
				{
					objData.WoTextElement.ElementText = _text;
				}
			}
			catch (Exception ex)
			{
				ExceptionLogger.Log(ex);
			}

			// The title follows the text only when the object has a drawing id, because with no id
			// the early return skips this line. The title is set even if the write above failed.
			TitleName = value;
		}
	}

	[PropertyOrder(115)]
	[PropertyAttribute(Text = PlatformLocalizationDictionary.Стиль, Category = CadToolwareLocalizationDictionary.ХарактеристикиТекста)]
	[TypeConverter(typeof(FontNameValuesProvider))]
	public string TextsStyle
	{
		get
		{
			string retTemp = string.Empty;
			// Unlike the cached properties, style access has no try block, so data-access errors
			// reach the caller; with no id the getter gives an empty string.
			if (AcId.IsNull)
			{
				return retTemp;
			}

			using IObjectData objData = GetDataAccess();
			retTemp = objData.WoTextElement.ElementStyle;
			return retTemp;
		}
		set
		{
			if (AcId.IsNull)
			{
				return;
			}

			using IObjectData objData = GetDataAccess();
			objData.WoTextElement.ElementStyle = value;
		}
	}

	[PropertyOrder(140)]
	[PropertyAttribute(Text = CadToolwareLocalizationDictionary.ПеревернутьТекст, Category = CadToolwareLocalizationDictionary.ХарактеристикиТекста)]
	public bool IsTextUp
	{
		get => _isTextUp;
		set
		{
			_isTextUp = value;

			if (AcId.IsNull)
			{
				return;
			}

			try
			{
				using (IObjectData objData = GetDataAccess())
				{
					objData.WoTextElement.ElementTextUp = _isTextUp;
				}
			}
			catch (Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
		}
	}

	[PropertyOrder(130)]
	[PropertyAttribute(Text = CadToolwareLocalizationDictionary.ГоризонтальныйРежим, Category = CadToolwareLocalizationDictionary.ХарактеристикиТекста)]
	public bool HorizontalMode
	{
		get
		{
			bool retTemp = false;
			// This getter does not check the drawing id first; any failure, including a missing
			// object, is logged and reported as false.
			try
			{
				using (IObjectData objData = GetDataAccess())
				{
					retTemp = objData.WoTextElement.HorizontalMode;
				}
			}
			catch (Exception ex)
			{
				ExceptionLogger.Log(ex);
			}

			return retTemp;
		}
		set
		{
			if (AcId.IsNull)
			{
				return;
			}

			try
			{
				using (IObjectData objData = GetDataAccess())
				{
					objData.WoTextElement.HorizontalMode = value;
				}
			}
			catch (Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
		}
	}

	[PropertyOrder(100)]
	[PropertyAttribute(Text = PlatformLocalizationDictionary.ЛокальноеПравилоСлоя, Category = PlatformLocalizationDictionary.ОбъектСхемыУГО_Элемент, Description = PlatformLocalizationDictionary.ОбъектОпределяетЛокальныеПравилаАвтоматическогоВыбораСлоя)]
	public NoteLayerRule NoteLayerRule
	{
		get => _noteLayerRule;
		set
		{
			// As with TextsStyle, no exceptions are caught here, but the field is already updated
			// before the write is attempted.
			_noteLayerRule = value;

			if (AcId.IsNull)
			{
				return;
			}

			using IObjectData objData = GetDataAccess();
			objData.WoTextElement.NoteLayerRule = _noteLayerRule;
		}
	}
}
