/*
 * Tests whether a given Type matches this selection strategy.
 */
using System;

namespace Prisarix.CAE.Db.Evos.Interface;

public interface IEvosTypeSelectionStrategy
{
    bool IsMatch(Type type);
}
