/*
 * Counts nested document locks while passing each lock and unlock straight to ICwCadDocService.
 * The count never goes below zero, yet UnlockCurDoc is called on every unlock, even one without a
 * matching lock. After lock, lock, unlock the count is 1 and HasLockedDocument is true.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;

namespace Prisarix.Cad.Impl;

/// <inheritdoc cref="IDocumentLocker"/>
[Component]
public sealed class DocumentLocker : IDocumentLocker
{
	private readonly ICwCadDocService _cwCadDocService;
	private int _count;

	/// <summary><see cref="DocumentLocker"/></summary>
	public DocumentLocker(
		ICwCadDocService cwCadDocService)
	{
		Guard.ThrowIf.Argument.IsNull(cwCadDocService, nameof(cwCadDocService));

		_cwCadDocService = cwCadDocService;
	}

	public void LockCurrentDocument()
	{
		_count++;
		_cwCadDocService.LockCurDoc();
	}

	public void UnlockCurrentDocument()
	{
		if (_count > 0)
		{
			_count--;
		}

		_cwCadDocService.UnlockCurDoc();
	}

	public bool HasLockedDocument()
	{
		return _count > 0;
	}
}
