/*
 * Tree item for a riser post. It holds the name, number and building index shown in the property
 * grid, plus the ids of its post objects for membership checks. Its display text is built from the
 * number and name, with a localized fallback when the name is empty, and posts sort by number
 * alone.
 */
using Prisarix.Acad;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;
using Prisarix.Common.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.SCS.AddIn.Localization;
using System.Linq;

namespace Prisarix.SCS.Reports.SchemaReport
{
  internal class Post : ItemComposite, IComparable<Post>
  {
    [Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.Наименованиеобъекта, ReadOnly = true)]
    [ColumnInfo(Name = "PostName")]
    public string PostName { get; set; } = string.Empty;

    [Prisarix.Reflection.Property(Text = ScsAddinLocalizationDictionary.НомерСтояка)]
    [ColumnInfo(Name = "PostNumber")]
    public int PostNumber
    {
      get => _postNumber;
      set
      {
        _postNumber = value;
        Text = GetText();
      }
    }

    [ColumnInfo(Name = "BuildingIndex")] public int BuildingIndex { get; set; }

    public override IEnumerable<Enum> Images => new List<Enum>
    {
      Prisarix.SCS.AddIn.Images.Post
    };

    public Post()
    {
    }

    public Post(string postName, int postNum, int buildingIndex, IList<IWcPostObject> postObjects)
    {
      PostName = postName;
      _postNumber = postNum;
      BuildingIndex = buildingIndex;

      // Only the AcIds are kept, so Contain matches objects by id rather than by reference.
      foreach (var pO in postObjects)
        _postObjects.Add(pO.AcId);
    }

    string GetText()
    {
      // An empty name falls back to a localized pattern filled with the number.
      if (string.IsNullOrEmpty(PostName))
        return string.Format(ScsAddinLocalizationDictionary.ИмяНеЗадано__0__.GetLocalizedString(), PostNumber);

      return $"{PostName} ({PostNumber})";
    }

    public override string Text => GetText();

    int IComparable<Post>.CompareTo(Post other)
    {
      // Posts with equal numbers compare equal whatever their names or buildings.
      return PostNumber.CompareTo(other.PostNumber);
    }

    private int _postNumber;
    readonly IList<GlobalId> _postObjects = new List<GlobalId>();

    internal bool Contain(IWcPostObject postObject)
    {
      // A null object returns false instead of throwing.
      if (postObject is null)
        return false;

      // Linear scan over the stored ids.
      return _postObjects.Any(id => id == postObject.AcId);
    }
  }
}
