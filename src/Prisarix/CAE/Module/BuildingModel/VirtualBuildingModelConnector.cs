/*
 * Collects the connection points of every building model object and merges the points that the
 * position dictionary finds at the same place into one LinkPointModel, which records each object
 * and point index touching it. GenerateLinks runs CreateLinks over all objects of a building and
 * appends the result to the building's Links, while a synchronous progress bar advances once per
 * object.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.BuildingModel.ModelObjects;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Module.BuildingModel;

/// <summary>
/// Создаёт точки соединения трасс в местах, где совпадают вершины объектов модели здания.
/// </summary>
public sealed class VirtualBuildingModelConnector : IBuildingModelLinksGenerator
{
    #region Поля

    private readonly IProgressShowerFactory _progressFactory;

    #endregion

    #region Конструктор

    public VirtualBuildingModelConnector(IProgressShowerFactory progressFactory)
    {
        Guard.ThrowIf.Argument.IsNull(progressFactory, nameof(progressFactory));
        _progressFactory = progressFactory;
    }

    #endregion

    #region Реализация

    public void GenerateLinks(IBuildingModelBuilding building)
    {
        Guard.ThrowIf.Argument.IsNull(building, nameof(building));
        building.Links.AddRange(CreateLinks(building.AllObjects));
    }

    internal IReadOnlyList<LinkPointModel> CreateLinks(IReadOnlyList<IBuildingModelObject> modelObjects)
    {
        Guard.ThrowIf.Argument.IsNull(modelObjects, nameof(modelObjects));

        var links = new Point3DDictionary<LinkPointModel>(0.005);
        var options = new ProgressBarOptions
        {
            HeaderText = CaeProjectLocalizationDictionary.СоединениеТрасс.GetLocalizedString(),
            ProgressMaximum = modelObjects.Count
        };

        // The loop must finish inside Start before the dictionary is read below; with the object
        // count as ProgressMaximum, each object adds one step.
        _progressFactory.CreateSynchronousInstance(options).Start(state =>
        {
            foreach (var modelObject in modelObjects)
            {
                var cpPoints = modelObject.CpPoints;
                for (var i = 0; i < cpPoints.Count; i++)
                {
                    // A null result means no link exists yet at this point, so one is created and
                    // keyed by its own Position.
                    var link = links[cpPoints[i]];
                    if (link is null)
                    {
                        link = new LinkPointModel(cpPoints[i]);
                        links.Add(link.Position, link);
                    }

                    // Passing i records which of the object's CP points lies at this link.
                    link.AddNewObject(modelObject, i);
                }

                state.ProgressValue++;
            }
        });

        return links.GetObjects().ToList();
    }

    #endregion
}
