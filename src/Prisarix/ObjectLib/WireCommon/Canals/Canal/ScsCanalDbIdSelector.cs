/*
 * Supplies the runtime type of the canal's database reference as the type to select, or null when
 * the canal has no reference.
 */
using Prisarix.SCS;
using System;
using Prisarix.Data.UI;

namespace Prisarix.ObjectLib.WireCommon.Canals.Canal
{
  public class ScsCanalDbIdSelector : IObjectTypeSelector
  {
    private readonly IScsCanal _canal;

    public ScsCanalDbIdSelector(IScsCanal canal)
    {
      Guard.ThrowIf.Argument.IsNull(canal);
      _canal = canal;
    }

    public Type? SelectType()
    {
      return _canal.DbRef?.GetType();
    }
  }

}
