/*
 * Folder node of a record tree whose editable name doubles as its displayed text and which shows a
 * folder image. The constructor sets only Text, so FolderName stays null until it is assigned;
 * assigning it updates both.
 */
using System;
using System.Collections.Generic;
using Prisarix.Electrica.Localization;
using Prisarix.Platform;
using Prisarix.Reflection;

namespace Prisarix.Electrica.RtmBase;

internal class RtmRecordFolder : RtmRecordBase
{
    #region Fields

    private string _folderName;

    #endregion

    #region Constructors

    public RtmRecordFolder(string text)
    {
        Text = text;
    }

    #endregion

    #region

    [PropertyAttribute(Text = ElectricaCoreLocalizationDictionary.ИмяКатегории)]
    public string FolderName
    {
        get => _folderName;
        set
        {
            _folderName = value;
            Text = value;
        }
    }

    #endregion

    #region Implementation of IImageSource

    public override IEnumerable<Enum> Images => new[]
    {
        (Enum)global::Prisarix.Platform.Images.Folder
    };

    #endregion
}
