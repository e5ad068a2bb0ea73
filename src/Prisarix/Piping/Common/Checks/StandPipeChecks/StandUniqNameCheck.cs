/*
 * Finds stand pipes that share a trunk name on the same floor of the same building. Check sorts
 * each stand that has a floor contour first by building index and then by floor number, using the
 * nested Buildings and BuildingStands maps. It then groups each floor's stands by trunk name and
 * raises one error for every group with more than one stand.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Extensions;
using Guard;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Platform.Localization;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Piping.Common.Localization;

namespace Prisarix.Piping.Common.Checks.StandPipeChecks
{
    /// <summary>
    /// Проверка уникальности имен стояков во всем проекте
    /// </summary>
    internal sealed class StandUniqNameCheck : CaeBaseCheck
    {
        /// <summary>
        /// Top-level map from building index to that building's floors; GetOrAdd creates the entry
        /// on first use, so later stands of the same building share it.
        /// </summary>
        internal sealed class Buildings
        {
            public readonly Dictionary<int, BuildingStands> ProjectBuildings = new Dictionary<int, BuildingStands>();

            public BuildingStands GetOrAdd(int buildingIndex)
            {
                var retVal = ProjectBuildings.GetOrAdd(buildingIndex, () => new BuildingStands());
                ThrowIf.Variable.IsNull(retVal, "building");

                return retVal;
            }
        }

        /// <summary>
        /// Maps a floor number to the stands found on that floor, appended in net order.
        /// </summary>
        internal sealed class BuildingStands
        {
            public void AddStand(TbStandPipe standPipe, int floorIndex)
            {
                List<TbStandPipe> floorStandPipes = Floors.GetOrAdd(floorIndex, () => new List<TbStandPipe>());
                ThrowIf.Variable.IsNull(floorStandPipes, nameof(floorStandPipes));

                floorStandPipes.Add(standPipe);
            }

            public Dictionary<int, List<TbStandPipe>> Floors { get; } = new Dictionary<int, List<TbStandPipe>>();
        }

        /// <inheritdoc />
        public StandUniqNameCheck(IAcadNet net) : base(net)
        {
            Text = PipingCommonLocalizationDictionary.УникальностьНаименованияСтояков.GetLocalizedString();
            NameOfCheck = PipingCommonLocalizationDictionary.ПроверкаУникальностиНаименованияСтояковВРамкахЭтажа.GetLocalizedString();
        }

        /// <inheritdoc />
        protected override void Check()
        {
            Buildings buildings = new Buildings();

            foreach (TbStandPipe standPipe in AcadNet.Nodes.OfType<TbStandPipe>())
            {
                IBuildingModelFloorContour standFloor = standPipe.FloorContour;
                // Stands with no floor contour are skipped entirely and count as neither a success
                // nor an error.
                if (standFloor != null)
                {
                    BuildingStands buildingStands = buildings.GetOrAdd(standFloor.BuildingIndex);
                    buildingStands.AddStand(standPipe, standFloor.RoomFloor);
                }
            }

            foreach (BuildingStands building in buildings.ProjectBuildings.Values)
            {
                ThrowIf.Variable.IsNull(building, nameof(building));

                foreach (List<TbStandPipe> floor in building.Floors.Values)
                {
                    ThrowIf.Variable.IsNull(floor, nameof(floor));

                    // Unnamed stands group by their null or empty name, so two of them on one
                    // floor are reported as duplicates.
                    foreach (var trunkGroup in floor.GroupBy(standPipe => standPipe?.TrunkName))
                    {
                        ThrowIf.Variable.IsNull(trunkGroup, nameof(trunkGroup));

                        List<TbStandPipe> list = trunkGroup.ToList();
                        // Counts are kept per name group, not per stand: a floor with stands A, A
                        // and B yields one error holding both A stands, plus one success for B.
                        if (list.Count > 1)
                        {
                            // Ошибка: Стояк {0} с таким именем уже присутвует на данном этаже
                            var error = new CaeCheckErrorObj(string.Format(PipingCommonLocalizationDictionary.CтоякСТакимИменемУжеПрисутвует__0_.GetLocalizedString(), trunkGroup.Key));
                            list.ForEach(standPipe => error.AddErrorObj(standPipe));
                            ErrorList.Add(error);
                            ++CountErrorObject;
                        }
                        else
                            ++CountSuccObject;
                    }
                }
            }
        }
    }
}
