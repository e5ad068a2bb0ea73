/*
 * Area levels used in territory specification: territory, zone, building, floor, or unattached.
 */
using System.Windows;

namespace Prisarix.CAE.Report.TerritorySpecification;

  public enum SpecificationAreaType
    {
        Territory,
        Zone,
        Building,
        Floor,
        Unattached,
    }
