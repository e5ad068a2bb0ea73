/*
 * Supplies the text, id, category and image for canal nodes in the property page tree. A canal
 * with a database name is labelled and grouped by that name, and its id joins its runtime type
 * with its database id. Anything else gets localized default texts and the shared id "-1", so
 * every such object gets the same id.
 */
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using System;
using Prisarix.Utils;
using Prisarix.Studio.PropertyGrid;

namespace Prisarix.ObjectLib.WireCommon.Canals.Canal
{
  [Component]
  public sealed class ScsCanalPropertyPageTreeManager : PropertyPageTreeManager, IScsCanalPropertyPageTreeManager
  {
    private const string EmptyDbId = "-1";

    protected override string GetText(object currentObject)
    {
      Guard.ThrowIf.Argument.IsNull(currentObject);
      if (currentObject is IScsCanal scsCanal && scsCanal.Db?.DbName != null)
      {
        return scsCanal.Db.DbName;
      }
      return WireCommonLocalizationDictionary.ScsCanal.GetLocalizedString();
    }
    protected override string GetId(object currentObject)
    {
      Guard.ThrowIf.Argument.IsNull(currentObject);
      if (currentObject is IScsCanal scsCanal && scsCanal.Db?.DbName != null)
      {
        // A canal of type T with DbId 12 gets T's type string followed by "12".
        return scsCanal.GetType().ToString() + scsCanal.Db.DbId.ToString();
      }
      return EmptyDbId;
    }
    protected override string GetCategoryText(object currentObject)
    {
      Guard.ThrowIf.Argument.IsNull(currentObject);
      if (currentObject is IScsCanal scsCanal && scsCanal.Db?.DbName != null)
      {
        return scsCanal.Db.DbName;
      }
      // Without a database name, the category falls back to the tray-canal type text for every
      // object.
      return WireCommonLocalizationDictionary.TrayCanalType.GetLocalizedString();
    }

    protected override Enum GetImage(object currentObject)
    {
      Guard.ThrowIf.Argument.IsNull(currentObject);
      // CAD objects use their own image, and other objects get the generic canal image.
      return currentObject is IAcadObject cadObject
        ? cadObject.Image
        : Prisarix.ObjectLib.WireCommon.Db.Images.Canal;
    }
  }
}
