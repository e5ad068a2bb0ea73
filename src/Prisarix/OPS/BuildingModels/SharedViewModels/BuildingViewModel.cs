/*
 * Tree node for one building, identified only by an index. The index -1 marks the node for items
 * with no building, which gets its own localized caption and a folder icon instead of the building
 * icon.
 */
using System.Collections.Generic;
using Prisarix.Acad.Localization;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.BuildingModels.SharedViewModels
{
  public sealed class BuildingViewModel : ItemComposite
  {
    public int BuildingIndex { get; }

    public BuildingViewModel(int buildingIndex)
    {
      BuildingIndex = buildingIndex;
    }

    /// <inheritdoc />
    public override string Text
    {
      get
      {
        if (BuildingIndex == -1)
        {
          return LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.StandaloneNodeNoBuildingItemText);
        }

        // Any other index, including 0, is passed as the single format argument to the localized
        // building caption.
        return string.Format(LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.BuildingNodeItemText), BuildingIndex);
      }
      // Assignments are ignored because the caption is always derived from BuildingIndex.
      set {}
    }

    /// <inheritdoc />
    public override IEnumerable<System.Enum> Images
    {
      get
      {
        if (BuildingIndex == -1)
        {
          return new List<System.Enum>{Prisarix.CAE.Images.FolderClose24};
        }

        return new List<System.Enum>{Prisarix.CAE.Images.Building24};
      }
    }
  }
}
