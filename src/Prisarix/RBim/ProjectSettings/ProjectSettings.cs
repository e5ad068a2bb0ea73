/*
 * Per-project settings. By default the families folder path is empty, which
 * ProjectSettingsService.Load replaces, and extraction covers rooms and spaces with graphic
 * elements included.
 */
using Prisarix.RBim.ProjectSettings.ExtractModelSetting.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Prisarix.RBim.ProjectSettings
{
    public sealed class ProjectSettings
    {
        public string PathToFamiliesFolder { get; set; } = string.Empty;

        public IExtractModelSettings ExtractModelSettings { get; } = new ExtractModelSetting.ExtractModelSettings
        (
            new ExtractModelSetting.SpatialElementType[]
            {
                ExtractModelSetting.SpatialElementType.Room,
                ExtractModelSetting.SpatialElementType.Space
            },
            true
        );
    }
}
