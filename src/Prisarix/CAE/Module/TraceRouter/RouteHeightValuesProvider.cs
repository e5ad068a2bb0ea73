/*
 * Offers the current project's height list as the selectable values, ignoring the objects passed.
 * With no project the list is empty.
 */
using System.Collections.Generic;
using Prisarix.Studio;

namespace Prisarix.CAE.Module.TraceRouter
{
  public sealed class RouteHeightValuesProvider : ValueListConverterNonExclusive<object, double>
  {
    protected override List<double> GetValues(object objects) => HeightHelper.HeightList;
  }
}
