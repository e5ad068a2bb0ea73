/*
 * Holds the serializable frame options for automation scheme sheets and converts them to and from
 * FrameSettings. SettingsOf starts from the default settings, forces the A3 format, and copies the
 * four stamp flags. It then picks the main stamp by value: MainStamp on sheet 1, and the fixed
 * small stamp on every other sheet. Of reads these options back from a FrameSettings instance.
 */
using System.Linq;

using Prisarix.Acad;
using Prisarix.Acad.Frame;
using Prisarix.Studio.Attributes;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Настройки формата схемы автоматизации
/// </summary>
public sealed class AutomationSchemeFrame
{
    /// <summary>
    /// Формат схемы автоматизации
    /// </summary>
    public const string Format = "A3 (297x420)";

    [Serialize]
    public string MainStamp
    {
        get => _mainStamp;
        set
        {
            // Null is rejected, so MainStamp is never null. It starts as the value in _mainStamp.
            Guard.ThrowIf.Argument.IsNull(value);

            _mainStamp = value;
        }
    }

    [Serialize]
    public bool HasMainStamp { get; set; } = true;

    [Serialize]
    public bool HasInventoryStamp { get; set; } = true;

    [Serialize]
    public bool HasApprovalStamp { get; set; } = true;

    [Serialize]
    public bool HasPageStamp { get; set; } = true;

    public FrameSettings SettingsOf(int sheet)
    {
        var y = new FrameSettings();
        y.LoadDefault();
        y.SelectedFrame = Format;
        y.IsHaveMainStamp = HasMainStamp;
        y.IsHaveInventoryStamp = HasInventoryStamp;
        y.IsHaveApprovalStamp = HasApprovalStamp;
        y.IsHavePageStamp = HasPageStamp;
        // Only sheet 1 uses the configured MainStamp. For example, sheet 2 always looks up
        // "Main_Stamp_Small".
        var stamp = sheet == 1 ? MainStamp : "Main_Stamp_Small";
        // The entry is found by its value and its key is used as the name. When no entry matches,
        // the key comes back null and the name chosen by LoadDefault is kept.
        var name = y.MainStamps.FirstOrDefault(each => each.Value == stamp).Key;
        if (name is not null)
        {
            y.NameOfSelectedMainStamp = name;
        }
        return y;
    }

    public static AutomationSchemeFrame Of(FrameSettings settings)
    {
        Guard.ThrowIf.Argument.IsNull(settings);

        // MainStamp is set through its setter, so a null SelectedMainStamp throws here.
        return new AutomationSchemeFrame
        {
            MainStamp = settings.SelectedMainStamp,
            HasMainStamp = settings.IsHaveMainStamp,
            HasInventoryStamp = settings.IsHaveInventoryStamp,
            HasApprovalStamp = settings.IsHaveApprovalStamp,
            HasPageStamp = settings.IsHavePageStamp
        };
    }

    private string _mainStamp = "Main_Stamp_Big";
}
