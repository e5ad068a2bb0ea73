using Prisarix.ASU.AddIn.Localization;
using Prisarix.CAE;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Attributes;

namespace Prisarix.ASU.AddIn.ProjectFiles;

/// <inheritdoc />
[Project(
    Name = "АСУ",
    Text = PlatformLocalizationDictionary.Щит,
    Category = PlatformLocalizationDictionary.Щит,
    Description = AsuAddinLocalizationDictionary.ПроектПоАвтоматизации,
    Creator = typeof(AsuProjectCreator))]
public sealed class AsuProject : CaeOpsScsProject
{
    /// <inheritdoc />
    public override string ToString() => AsuAddinLocalizationDictionary.ПроектАСУ.GetLocalizedString();
}
