using System.Reflection;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.Data;
using Prisarix.Data.Localization;
using Prisarix.ObjectLib.ASU.Db;
using Prisarix.Platform;
using Prisarix.Studio.Attributes;
using Images = Prisarix.Platform.Images;

namespace Prisarix.ASU.AddIn.ProjectFiles;

/// <inheritdoc />
[Document(
    Name = "АСУ",
    Category = DataBaseLocalizationDictionary.Базы_данных,
    Icon = Images.ДокументСистемыАвтоматизации,
    FileExt = ["xml"],
    Description = AsuAddinLocalizationDictionary.БазаДанных_АСУ_,
    Serializer = typeof(AsuDbSerializer),
    Creator = typeof(AsuDbCreator),
    User = false,
    Visible = false)]
public sealed class AsuDbDocument : DataBaseDocument
{
    /// <inheritdoc />
    protected override Assembly DataBaseAssembly => AsuDataAssembly.Assembly;
}
