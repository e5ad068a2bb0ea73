/*
 * Pushes the database for a paper onto the IAcadDBSetter stack when created and removes it on
 * Dispose, for use in a using block. A paperId of zero or less makes both steps no-ops. If the
 * push fails the constructor throws, so no object exists to dispose and nothing is removed.
 */
using System;
using Prisarix.Acad.Interop.NativeComponent;

namespace Prisarix.Cad.Impl;

public sealed class DisposableDataBaseSetter : IDisposable
{
	private readonly IAcadDBSetter _acadDBSetter;
	private readonly int _paperId;

	public DisposableDataBaseSetter(int paperId, IAcadDBSetter acadDBSetter)
	{
		Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));

		_paperId = paperId;
		_acadDBSetter = acadDBSetter;

		if (_paperId > 0 && _acadDBSetter.SetDataBase(_paperId) != Acad.ErrCode.eOk)
		{
			throw new Exception($"Unable to set database with paperId {_paperId} on stack");
		}
	}

	public void Dispose()
	{
		if (_paperId > 0 && _acadDBSetter.RemDataBase() != Acad.ErrCode.eOk)
		{
			throw new Exception($"Unable to remove database with paperId {_paperId} from stack");
		}
	}
}
