using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Platform.Localization;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Studio;

namespace Prisarix.Piping.Common.Checks.StandPipeChecks
{
    /// <summary>
    /// Проверка целостности структуры стояка в проекте. Структура стояка - стояк не должен проходить выше, чем определено в проекте, 
    /// не должно быть пропуска этажей и т.д.
    /// </summary>
    internal sealed class StandIntegrityCheck : CaeBaseCheck
    {
        /// <inheritdoc />
        public StandIntegrityCheck(IAcadNet net) : base(net)
        {
            Text = PipingCommonLocalizationDictionary.ЦелостностьСтояка.GetLocalizedString();
            NameOfCheck = PipingCommonLocalizationDictionary.ПроверкаЦелостностиСтояков.GetLocalizedString();
        }

        /// <inheritdoc />
        protected override void Check()
        {
            // Keyed by building and trunk name, as names need to be unique only within a building,
            // so same-named stands of different buildings stay apart; the first stand seen of a
            // trunk is the one reported for every error on it.
            var standFloorParentSegment = new Dictionary<(int, string), StandFloorParentPair>();
            var floorNumbers = new List<int>();

            foreach (var node in AcadNet.Nodes)
            {
                if (node is TbStandPipe standPipe)
                {
                    IBuildingModelFloorContour floor = standPipe.FloorContour;
                    if (floor == null || standPipe.TrunkName == null)
                        continue;

                    // Each floor number is kept once per trunk, so several stand segments on one
                    // floor count as a single floor.
                    if (standFloorParentSegment.TryGetValue((floor.BuildingIndex, standPipe.TrunkName), out StandFloorParentPair floorParent))
                    {
                        if (!floorParent.FloorNumbers.Contains(floor.RoomFloor))
                            floorParent.FloorNumbers.Add(floor.RoomFloor);
                    }
                    else
                        standFloorParentSegment.Add((floor.BuildingIndex, standPipe.TrunkName), new StandFloorParentPair
                        {
                            FloorNumbers = new List<int> { floor.RoomFloor },
                            Parent = standPipe
                        });
                }

                if (node is TbFloorContour floorContour)
                    floorNumbers.Add(floorContour.RoomFloor);
            }

            // Several floor contours can share a floor number (one per building), so the project
            // floor list is deduplicated and sorted before stand floors are matched against it by
            // position.
            floorNumbers = floorNumbers.Distinct().ToList();
            floorNumbers.InsertionSort();

            foreach (var standFloorParent in standFloorParentSegment)
                InnerCheck(floorNumbers, standFloorParent.Value.FloorNumbers, standFloorParent.Value.Parent);
        }

        private void InnerCheck(IList<int> floorNumbers, IList<int> standFloorNumbers, IAcadObject parentObj)
        {
            // Sorting is needed because the loop below compares positions pairwise with the
            // project list, which assumes ascending order on both sides.
            standFloorNumbers.InsertionSort();

            // Если счетчик на данном стояке больше, чем во всем проекте - то просто отметим означенный стояк - он имеет пропуски
            if (standFloorNumbers.Count > floorNumbers.Count)
            {
                var newCheckObj = new CaeCheckErrorObj(string.Format(PipingCommonLocalizationDictionary.CтоякРаспологаетсяНаОтсутвующихВПроектеЭтажах__0_.GetLocalizedString(), parentObj.TitleName));
                newCheckObj.AddErrorObj(parentObj);
                ErrorList.Add(newCheckObj);
                ++CountErrorObject;
                return;
            }

            // A trunk with no floors cannot occur here, because each entry is created with one
            // floor, but an empty list would still count as a success.
            if (standFloorNumbers.Count > 0)
            {
                // The stand's lowest floor must exist in the project, and its index is the
                // starting point for the contiguous comparison below.
                int firstStandFloor = floorNumbers.IndexOf(standFloorNumbers[0]);
                if (firstStandFloor < 0)
                {
                    // Это проверка того, что счетчик имеет номер этажа, которого нет в проекте
                    var newCheckObj = new CaeCheckErrorObj(string.Format(PipingCommonLocalizationDictionary.CтоякРаспологаетсяНаОтсутвующихВПроектеЭтажах__0_.GetLocalizedString(), parentObj.TitleName));
                    newCheckObj.AddErrorObj(parentObj);
                    ErrorList.Add(newCheckObj);
                    ++CountErrorObject;
                    return;
                }

                bool hasError = false;
                for (int i = 0; i < standFloorNumbers.Count; i++)
                {
                    // Example: project floors 1,2,3,4 and stand floors 2,4 give index 1, then 4 is
                    // compared with 3 and the gap is reported. This index cannot overrun, because
                    // the stand floors are distinct and all lie at or above the first, so each one
                    // is found in the project list.
                    if (standFloorNumbers[i] != floorNumbers[firstStandFloor + i])
                    {
                        // Это проверку того, что стояки размещены непрерывно по всем этажам. То есть у стояка не пропадают этажи и он не стартует с середины и
                        // не прерывается.

                        hasError = true;

                        var newCheckObj = new CaeCheckErrorObj(string.Format(PipingCommonLocalizationDictionary.ОшибкаРазмещенияСтоякаПоЭтажам__0_.GetLocalizedString(), parentObj.TitleName));
                        newCheckObj.AddErrorObj(parentObj);
                        ErrorList.Add(newCheckObj);
                        ++CountErrorObject;
                        break;
                    }
                }

                if (hasError)
                    return;
            }

            ++CountSuccObject;
        }

        /// <summary>
        /// Holds the floor numbers collected for one trunk of a building, plus the stand used as the
        /// reported object.
        /// </summary>
        private sealed class StandFloorParentPair
        {
            public List<int> FloorNumbers { get; set; }
            public IAcadObject Parent { get; set; }
        }
    }
}
