/*
 * Asks the user to pick a point in the drawing and, if the pick succeeds, passes that point with
 * the scheme's items and text to the installer, which builds the illumination legend there.
 */
using Prisarix.Acad;
using Prisarix.ObjectLib.ESN.LumRoomData.Illumination;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Electrica.Calc.LightCalcPM;

[Component]
public sealed class IlluminationMapLegendSetter : IIlluminationMapLegendSetter
{
    private readonly IScaledSelectionService _scaledSelection;
    /// <summary>
    /// Does the actual building of the legend; this class only supplies the position and scheme
    /// data.
    /// </summary>
    private readonly IIlluminationLegendComplexInstaller _installer;

    public IlluminationMapLegendSetter(IScaledSelectionService scaledSelection, IIlluminationLegendComplexInstaller installer)
    {
        Guard.ThrowIf.Argument.IsNull(scaledSelection);
        Guard.ThrowIf.Argument.IsNull(installer);

        _scaledSelection = scaledSelection;
        _installer = installer;
    }

    public void InstallByUser(IlluminationRootItem scheme)
    {
        Guard.ThrowIf.Argument.IsNull(scheme);

        var pos = new Point3d();
        // If point picking returns anything other than OK (such as a cancel), the legend is not
        // placed.
        if (_scaledSelection.SelectUserPoint(out pos,
                $"\n{WireCommonLocalizationDictionary.PCD_ENTERPOINT.GetLocalizedString()}") != Acad.ErrCode.OK)
        {
            return;
        }

        // The scheme's Text is passed as the scheme name stored in the legend grid.
        _installer.InstallLegend(pos, scheme.Items, scheme.Text);
    }
}
