/*
 * Keeps a stack of open dialog window handles and drops stale ones lazily. ValidateTopItem pops
 * handles from the top until it finds one that IWindowValidator accepts, and it runs before Push,
 * GetCurrent and GetOrderedWindows. Only the top is checked, so an invalid handle below a valid
 * one remains until it surfaces.
 */
using System.Collections.Generic;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.Cad.Impl;

/// <summary>
/// Implementation <see cref="IDialogStack"/>
/// </summary>
[Component]
public sealed class DialogStack : IDialogStack
{
	private readonly Stack<nint> _handlers = new();
	private readonly IEngProjectService _engProjectService;
	private readonly IWindowValidator _windowValidator;

	/// <summary><see cref="DialogStack"/></summary>
	public DialogStack
	(
		IEngProjectService engProjectService,
		IWindowValidator windowValidator
	)
	{
		Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
		Guard.ThrowIf.Argument.IsNull(windowValidator, nameof(windowValidator));

		_engProjectService = engProjectService;
		_windowValidator = windowValidator;
	}

	public void Push(nint handle)
	{
		Guard.ThrowIf.Argument.IsIntPtrZero(handle, nameof(handle));

		ValidateTopItem();
		_handlers.Push(handle);
	}

	/// <summary>
	/// Pop does not validate, and Stack.Pop throws InvalidOperationException when the stack is
	/// empty.
	/// </summary>
	public void Pop()
	{
		_handlers.Pop();
	}

	public void Remove(nint handle)
	{
		DialogStackHelper.Remove(_handlers, handle);
	}

	public nint GetCurrent()
	{
		ValidateTopItem();
		// With no dialogs left, the CAD main window is the current window.
		return _handlers.Count != 0 ? _handlers.Peek() : _engProjectService.GetCadWindowHandle();
	}

	/// <summary>
	/// Count skips validation, so it may include handles that are no longer valid.
	/// </summary>
	public int Count()
	{
		return _handlers.Count;
	}

	public nint GetMainFormApp()
	{
		return _engProjectService.GetCadWindowHandle();
	}

	public IReadOnlyList<nint> GetOrderedWindows()
	{
		ValidateTopItem();
		// ToArray returns the handles top first.
		return _handlers.ToArray();
	}

	private void ValidateTopItem()
	{
		while (true)
		{
			if (_handlers.Count == 0)
			{
				break;
			}

			var top = _handlers.Peek();
			if (_windowValidator.IsHandleValid(top))
			{
				break;
			}

			_handlers.Pop();
		}
	}
}
