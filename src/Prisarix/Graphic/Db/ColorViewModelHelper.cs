/*
 * Groups the entities of the selected graphic's view by color, with equality decided by
 * EntityColorEqualityComparer. It builds one EntityColorViewModel per distinct color, holding that
 * color's entities. Each model is wired so that changing its color notifies the viewer. With no
 * graphic or no view, an empty list is returned.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.Graphic.Db;

public static class ColorViewModelHelper
{
    #region Export

    public static IReadOnlyList<EntityColorViewModel> Generate(IDbGraphic selectedDbGraphic, GraphicViewerViewModel graphicViewerViewModel)
    {
        if (selectedDbGraphic?.GraphicView is null)
        {
            return new List<EntityColorViewModel>();
        }

        var colorDict = new Dictionary<EntityColor, List<IShellEntity>>(new EntityColorEqualityComparer());
        foreach (var item in selectedDbGraphic.GraphicView.Entities)
        {
            if (!colorDict.ContainsKey(item.Color))
            {
                colorDict.Add(item.Color, new List<IShellEntity>());
            }

            colorDict[item.Color].Add(item);
        }

        var dictKeys = colorDict.Keys.ToList();
        // Each model's index is its color's position in the same key list, so indices run from 0
        // to the number of colors minus one.
        var colors = colorDict.Select(t => new EntityColorViewModel(dictKeys.IndexOf(t.Key), t.Key.IsByLayer, t.Key.Color, t.Value)).ToList();
        // Subscribing here makes a color edit raise OnModelChanged on the viewer model.
        colors.ForEach(x => x.ColorChanged += graphicViewerViewModel.OnModelChanged);
        return colors;
    }

    #endregion
}
