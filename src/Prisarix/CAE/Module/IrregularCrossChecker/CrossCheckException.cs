/*
 * An exception for cross checks that passes only a message to the base Exception.
 */
using System;

namespace Prisarix.CAE.Module.IrregularCrossChecker;

public class CrossCheckException : Exception
{
	public CrossCheckException(string message) : base(message)
	{
	}
}
