/*
 * Holds a drawing frame's settings: the chosen frame sheet, whether each of four stamps is shown,
 * and the name for each stamp. Every settable property raises PropertyChanged on each assignment,
 * even when the value is unchanged. The main stamp is stored as a localized display name, which
 * SelectedMainStamp turns into a block name through MainStamps. ValidateAndFix repairs stored
 * names against the available frames, and LoadDefault fills in a complete default set.
 */
using JetBrains.Annotations;
using Prisarix.Acad.Localization;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Core;
using Prisarix.Utils;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace Prisarix.Acad.Frame;

[UgoType(0x71, Text = CadToolwareLocalizationDictionary.НастройкиРамки, Version = 1, IsVisibleInUgoEditor = false)]
public sealed class FrameSettings : INotifyPropertyChanged
{
	private bool _isHaveMainStamp;
	private bool _isHaveInventoryStamp;
	private bool _isHaveApprovalStamp;
	private bool _isHavePageStamp;
	private string _selectedMainStamp;
	private string _selectedInventoryStamp;
	private string _selectedApprovalStamp;
	private string _selectedPageStamp;
	private string _selectedFrame;
	private const int Version = 1;

	/// <summary>
	/// Not serialized. Each instance builds it from the current localized names, mapping them to
	/// fixed block names.
	/// </summary>
	[XmlIgnore]
	public Dictionary<string, string> MainStamps { get; } = new()
	{
		{CadToolwareLocalizationDictionary.Форма3_ГОСТР21_101_2026_.GetLocalizedString(), "Main_Stamp_Big"},
		{CadToolwareLocalizationDictionary.Форма5_ГОСТР21_101_2026_.GetLocalizedString(), "Main_Stamp_Middle"},
		{CadToolwareLocalizationDictionary.Форма6_ГОСТР21_101_2026_.GetLocalizedString(), "Main_Stamp_Small"},
	};

	/// <summary>
	/// Проверка, что указанные имена существуют в таблицах, при необходимости меняет их
	/// </summary>
	public void ValidateAndFix(IReadOnlyCollection<string> frames)
	{
		Guard.ThrowIf.Argument.IsNull(frames);

		// Throws above for a null collection. An empty or unknown frame becomes the first frame,
		// or null when frames is empty.
		if (string.IsNullOrEmpty(SelectedFrame) || !frames.Contains(SelectedFrame))
			SelectedFrame = frames.FirstOrDefault();

		// An empty main stamp name, or one no longer among the MainStamps keys, falls back to the
		// first key.
		if (string.IsNullOrEmpty(NameOfSelectedMainStamp) || !MainStamps.ContainsKey(NameOfSelectedMainStamp))
			NameOfSelectedMainStamp = DefaultNameOfSelectedMainStamp;
	}

	[UgoProperty]
	public bool IsHaveMainStamp
	{
		get { return _isHaveMainStamp; }
		set
		{
			_isHaveMainStamp = value;
			OnPropertyChanged(nameof(IsHaveMainStamp));
		}
	}

	[UgoProperty]
	public bool IsHaveInventoryStamp
	{
		get { return _isHaveInventoryStamp; }
		set
		{
			_isHaveInventoryStamp = value;
			OnPropertyChanged(nameof(IsHaveInventoryStamp));
		}
	}

	[UgoProperty]
	public bool IsHaveApprovalStamp
	{
		get { return _isHaveApprovalStamp; }
		set
		{
			_isHaveApprovalStamp = value;
			OnPropertyChanged(nameof(IsHaveApprovalStamp));
		}
	}

	[UgoProperty]
	public string NameOfSelectedMainStamp
	{
		get { return _selectedMainStamp; }
		set
		{
			_selectedMainStamp = value;
			OnPropertyChanged(nameof(NameOfSelectedMainStamp));
		}
	}

	public string SelectedMainStamp
	{
		get
		{
			// A stored name equal to the key mapped to Main_Stamp_Middle yields Main_Stamp_Middle.
			// An empty or unknown name yields the first value the dictionary returns, and an empty
			// dictionary yields the empty string.
			var result = !string.IsNullOrEmpty(_selectedMainStamp) && MainStamps.TryGetValue(_selectedMainStamp, out var stamp)
				? stamp
				: MainStamps.Values.FirstOrDefault();
			return result ?? string.Empty;
		}
	}

	[UgoProperty]
	public string SelectedInventoryStamp
	{
		get { return _selectedInventoryStamp; }
		set
		{
			_selectedInventoryStamp = value;
			OnPropertyChanged(nameof(SelectedInventoryStamp));
		}
	}

	[UgoProperty]
	public string SelectedApprovalStamp
	{
		get { return _selectedApprovalStamp; }
		set
		{
			_selectedApprovalStamp = value;
			OnPropertyChanged(nameof(SelectedApprovalStamp));
		}
	}

	[UgoProperty]
	public bool IsHavePageStamp
	{
		get { return _isHavePageStamp; }
		set
		{
			_isHavePageStamp = value;
			OnPropertyChanged(nameof(IsHavePageStamp));
		}
	}

	[UgoProperty]
	public string SelectedPageStamp
	{
		get { return _selectedPageStamp; }
		set
		{
			_selectedPageStamp = value;
			OnPropertyChanged(nameof(SelectedPageStamp));
		}
	}

	[UgoProperty]
	public string SelectedFrame
	{
		get { return _selectedFrame; }
		set
		{
			_selectedFrame = value;
			OnPropertyChanged(nameof(SelectedFrame));
		}
	}

	public void LoadDefault()
	{
		// Turns on all four stamps and sets fixed stamp and frame names. Each assignment fires
		// PropertyChanged.
		IsHaveMainStamp = true;
		IsHaveInventoryStamp = true;
		IsHaveApprovalStamp = true;
		IsHavePageStamp = true;

		NameOfSelectedMainStamp = DefaultNameOfSelectedMainStamp;

		SelectedInventoryStamp = "Inventory_Stamp";
		SelectedApprovalStamp = "Approval_Stamp";
		SelectedPageStamp = "Page_Stamp";
		SelectedFrame = "A4 (297x210)";
	}

	/// <summary>
	/// First key of MainStamps, or the empty string when it has none.
	/// </summary>
	private string DefaultNameOfSelectedMainStamp => MainStamps.Keys.FirstOrDefault() ?? string.Empty;

	public FrameSettings Clone()
	{
		// Shallow copy: the clone shares the MainStamps dictionary and the current PropertyChanged
		// subscribers, which then also receive the clone's changes.
		return this.MemberwiseClone() as FrameSettings;
	}

	public event PropertyChangedEventHandler PropertyChanged;

	private void OnPropertyChanged(string propertyName)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	/// <summary>
	/// Resolves the directories service on every read and points at FrameSettings.xml in the local
	/// user settings folder.
	/// </summary>
	[NotNull]
	public static string Path => PathCombiner.Combine(CwPlatform.ResolveNotNull<IDirectories>().LocalUserSettings, "FrameSettings.xml");
}
