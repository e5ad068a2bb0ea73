/*
 * Base holder for a list of tables that subclasses fill in their constructors; the list object
 * cannot be replaced, but its contents stay editable.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CAE.Model.TableService;

namespace Prisarix.SP130;

public class SpTableList
{
  public List<ICaeColumnInfoTable> Tables { get; } = new();
}
