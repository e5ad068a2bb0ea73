/*
 * Lets the user pick a new automation scheme frame from the property grid editor, starting from
 * the current frame's settings.
 */
using Prisarix.Acad.Frame;
using Prisarix.ASU.AddIn.Reports.AutomationScheme;
using Prisarix.CAE.Module;
using Prisarix.Kit.Editors;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Settings;

public sealed class AutomationSchemeFrameSelector : ISelectObjectEditorSelector
{
    private readonly AsuSettings _settings;
    private readonly IFrameService _frames;

    public AutomationSchemeFrameSelector(AsuSettings settings, IFrameService frames)
    {
        Guard.ThrowIf.Argument.IsNull(settings);
        Guard.ThrowIf.Argument.IsNull(frames);
        _settings = settings;
        _frames = frames;
    }

    public object Select()
    {
        var currentFrame = _settings.AutomationSchemeFrame;
        // The predicate passed to ChooseSettings is true only for the frame name "A3 (297x420)".
        var settings = _frames.ChooseSettings(currentFrame.SettingsOf(1), frame => frame == "A3 (297x420)");
        // A null result keeps the current frame; otherwise a new frame is built from the chosen
        // settings.
        return settings == null ? currentFrame : AutomationSchemeFrame.Of(settings);
    }
}
