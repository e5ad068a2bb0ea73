/*
 * Holds the two OPS project settings groups. Both are created when the container is created, and
 * SetDefaultValues resets both.
 */
namespace Prisarix.OPS;

public class OpsProjectSettingsContainer {
    public OpsCommonProjectSettings CommonProjectSettings { get; set; } = new OpsCommonProjectSettings();

    public OpsMultiLetterSettings MultiLetterSettings { get; set; } = new OpsMultiLetterSettings();

    internal void SetDefaultValues() {
        CommonProjectSettings.SetDefaultValues();
        MultiLetterSettings.SetDefaultValues();
    }
}
