/*
 * Finds floors of the same building whose absolute heights match within 1e-05 but whose RoomFloor
 * values differ. Check collects all floor contours, and CheckAllFloors groups them by
 * BuildingIndex and then by height. CheckBuildingFloors makes one error for each height group that
 * mixes RoomFloor values. Floors attached to errors are counted as errors and the remaining floors
 * as successes.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Localization;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.ChecksLib.Checks;

public sealed class DifferentFloorsHaveSameAbsoluteHeight : CaeBaseCheck
{
  public DifferentFloorsHaveSameAbsoluteHeight(Acad.IAcadNet net)
    : base(net)
  {
    Text = CaeProjectLocalizationDictionary.ВысотныеОтметкиЭтажей.GetLocalizedString();
    NameOfCheck = CaeProjectLocalizationDictionary.РазныеЭтажеИмеютОдинаковуюВысотнуюОтметку.GetLocalizedString();
  }

  protected override void Check()
  {
    var buildingFloors = AcadNet.GetNodes<Acad.BuildingModel.IBuildingModelFloorContour>();

    var errors = CheckAllFloors(buildingFloors);
    errors.ForEach(ErrorList.Add);

    // Each error attaches every floor of its height group, so the number of violations is the
    // total of attached objects. For example, 10 floors with one mixed group of 3 add 3 error
    // objects and 7 successes.
    var countViolations = errors.Sum(error => error.ErrorObject.Count);
    CountErrorObject += countViolations;
    CountSuccObject += buildingFloors.Count - countViolations;
  }

  public static List<CaeCheckErrorObj> CheckAllFloors(IEnumerable<Acad.BuildingModel.IBuildingModelFloorContour> floorContours)
  {
    var errors = new List<CaeCheckErrorObj>();

    foreach (var floorGroup in floorContours.GroupBy(f => f.BuildingIndex))
    {
      var floorsByHeight = GroupFloorsByHeight(floorGroup);

      foreach (var floorByHeight in floorsByHeight)
      {
        errors.AddRange(CheckBuildingFloors(floorGroup.Key, floorByHeight.Key, floorByHeight.Value));
      }
    }

    return errors;
  }

  private static SortedList<double, List<Acad.BuildingModel.IBuildingModelFloorContour>> GroupFloorsByHeight(IEnumerable<Acad.BuildingModel.IBuildingModelFloorContour> buildingFloors)
  {
    // The epsilon comparer makes heights within 1e-05 compare equal, so TryGetValue finds the
    // existing group for a near-equal height. For example, 3000.0 and 3000.000004 share one group,
    // whose key is the first height added.
    var floorsByHeights = new SortedList<double, List<Acad.BuildingModel.IBuildingModelFloorContour>>(new DoubleEpsilonComparer(1e-05));
    foreach (var floor in buildingFloors)
    {
      if (floorsByHeights.TryGetValue(floor.FloorAbsolutHeight, out var floorsOfSameHeight))
      {
        floorsOfSameHeight.Add(floor);
      }
      else
      {
        floorsByHeights[floor.FloorAbsolutHeight] = new List<Acad.BuildingModel.IBuildingModelFloorContour> { floor };
      }
    }

    return floorsByHeights;
  }

  private static IEnumerable<CaeCheckErrorObj> CheckBuildingFloors(int buildingIndex, double height, List<Acad.BuildingModel.IBuildingModelFloorContour> floors)
  {
    var errors = new List<CaeCheckErrorObj>();
    // A group is not an error when all its floors share the first floor's RoomFloor, which
    // includes a group with a single floor.
    if (!floors.Any() || floors.All(f => f.RoomFloor == floors.First().RoomFloor))
    {
      return errors;
    }

    var message = $"{CaeProjectLocalizationDictionary.Здание.GetLocalizedString()}{buildingIndex}, {CaeProjectLocalizationDictionary.Этажи_.GetLocalizedString()}";
    // Each floor's description is appended with a trailing ", ", so the height label follows
    // directly after the last comma.
    message = floors.Aggregate(message, (current, floor) => current + GetFloorDescription(floor) + ", ");

    message = $"{message}{CaeProjectLocalizationDictionary.ВысотнаяОтметкаЭтажей_Мм.GetLocalizedString()}: {height}";

    var checkErrorObj = new CaeCheckErrorObj(message);
    floors.ForEach(checkErrorObj.AddErrorObj);
    errors.Add(checkErrorObj);
    return errors;
  }

  private static string GetFloorDescription(Acad.BuildingModel.IBuildingModelFloorContour floorContour)
  {
    // Falls back to the RoomFloor number when the floor has no description, whether null or empty.
    return string.IsNullOrEmpty(floorContour.FloorDescription) ? floorContour.RoomFloor.ToString() : floorContour.FloorDescription;
  }
}
