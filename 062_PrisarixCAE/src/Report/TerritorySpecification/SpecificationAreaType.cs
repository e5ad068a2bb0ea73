using System.Windows;
using Prisarix.Common.RectangularAreaCalculator;
using Prisarix.Studio.DataBase;
using Prisarix.Studio.DataBase.Model;
using Prisarix.CAE.Db.Model;

namespace Prisarix.CAE.Report.TerritorySpecification;

  /// <summary>
  /// Level of the area a specification row belongs to; Unattached is for rows with no area.
  /// </summary>
  public enum SpecificationAreaType
    {
        Territory,
        Zone,
        Building,
        Floor,
        Unattached,
    }
