/*
 * Tracks a stack of closable windows and a pending command that runs once every window in the
 * stack has closed. A click delegate from GetClick stores the command with its data and closes the
 * top window. While a command is pending, each PopWindow closes the new top window, so repeated
 * pops unwind to the bottom, where the command executes. PushWindow clears any pending command;
 * the command is not cleared after it runs. GetCommandProvider offers a provider only when the
 * window stack matches the dialog stack depth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;

namespace Prisarix.Platform.WindowCommandsCallback
{
	[Component, UsedImplicitly]
	public class WindowCommandsCallbackService : IWindowCommandsCallbackService
	{
		private readonly IDialogStack                                 _dialogStack;
		private readonly IReadOnlyDictionary<Type, IWindowTriggerCommandProvider> _commandProviders;

		public WindowCommandsCallbackService(IDialogStack                       dialogStack,
		                                     IReadOnlyList<IWindowTriggerCommandProvider> commandProviders)
		{
			Guard.ThrowIf.Argument.IsNull(commandProviders, nameof( commandProviders ));
			Guard.ThrowIf.Argument.IsNull(dialogStack, nameof( dialogStack ));
			_dialogStack      = dialogStack;
			// ToDictionary throws if two providers share a WindowType, so each window type can
			// have at most one provider.
			_commandProviders = commandProviders.ToDictionary(c => c.WindowType);
		}

		public void PushWindow(IClosableWindow window)
		{
			Guard.ThrowIf.Argument.IsNull(window, nameof( window ));
			ResetCommand( );

			_windowsStack.Push(window);
		}

		public void PopWindow()
		{
			// Stack.Pop throws InvalidOperationException when no window has been pushed.
			_windowsStack.Pop( );
			if (_windowsStack.Count == 0) {
				_command?.Execute( );
			}
			else if (_command != null) //если в закрывающееся окно сохраняли
			{
				Peek( )
					.CloseWindow( );
			}
		}

		public IWindowTriggerCommandProvider GetCommandProvider()
		{
			if (!IsEnableClosing( )) {
				return null;
			}
			if (_windowsStack.IsEmpty( )) {
				return null;
			}

			var wnd = Peek( );
			// The lookup uses the window's exact runtime type, so a provider keyed by a base type
			// does not match a derived window.
			if (!_commandProviders.TryGetValue(wnd.GetType( ), out var provider)) {
				return null;
			}

			return provider;
		}

		public Action<T> GetClick<T>(IWindowTriggerCommandT<T> dbCommand)
			where T : class
		{
			return delegate(T data)
			       {
				       _command = new WrapperWindowTriggerCommand<T>(dbCommand, data);
				       Peek( )
					       .CloseWindow( );
			       };
		}

		private Boolean IsEnableClosing()
		{
			// уже находимся в окне без апдейта
			return _dialogStack.Count( ) == _windowsStack.Count;
		}


		private void ResetCommand()
		{
			_command = null;
		}

		private IClosableWindow Peek()
		{
			// On an empty stack Peek throws InvalidOperationException before the ?? is reached;
			// the ?? covers only a null entry.
			return _windowsStack.Peek( ) ?? throw new NullReferenceException( );
		}

		private readonly Stack<IClosableWindow> _windowsStack = new Stack<IClosableWindow>( );
		private          IWrapperWindowTriggerCommand                  _command;
	}

	public sealed class WrapperWindowTriggerCommand<T> : IWrapperWindowTriggerCommand
		where T : class
	{
		private readonly IWindowTriggerCommandT<T> _command;
		private readonly         T                   _data;

		public WrapperWindowTriggerCommand(IWindowTriggerCommandT<T> command, T data)
		{
			_command = command;
			_data    = data;
		}

		public void Execute()
		{
			_command.Execute(_data);
		}
	}
}
