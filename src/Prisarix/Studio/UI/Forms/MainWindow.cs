/*
 * WPF main window that implements the studio's IMainForm contract on top of WPF properties,
 * bridging WinForms dialogs, Win32 ownership and per-user settings files. The constructor wires
 * SourceInitialized, Loaded and Activated: placement is read once the HWND exists, the dock layout
 * is read on the first load, and the Win32 owner is reapplied on each activation. Callers on other
 * threads go through OnUiThread, which runs the work on the window's dispatcher. Window placement,
 * tool band places and dock layout live in the user's local settings folder and are written again
 * from OnClosing and SaveState.
 */
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Runtime.InteropServices;
using System.Windows;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Prisarix.Common.Guard;
using Prisarix.Studio.Core;
using Prisarix.Studio.Core.Solution.Commands;
using Prisarix.Studio.Core.UI;
using Prisarix.Studio.Core.UI.Bars.Tool;
using Prisarix.Wpf;
using CommonDialog = System.Windows.Forms.CommonDialog;
using IControl = Prisarix.Platform.FormExtension.IControl;
using IWin32Window = System.Windows.Forms.IWin32Window;
using MessageBox = System.Windows.Forms.MessageBox;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace Prisarix.Studio.UI.Forms
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window, IMainForm
	{
		#region IMainForm Members

		#region Own

		public IBrowser Browser { get; set; }


		public ICommandBar MainMenu { get; set; }


		public ICommandBar ToolBar { get; set; }


		public IStatus Status
		{
			get
			{
				return _status;
			}
		}


		/// <summary>
		/// Always null; no active child window is reported.
		/// </summary>
		public IControl ActiveWindow
		{
			get
			{
				return null;
			}
		}


		public IUpp Upp
		{
			get
			{
				// Resolved on each read from the studio's bar named Properties; null when that bar
				// is not an IUpp.
				return Prisarix.Studio.Core.Studio.Instance.Bars["Properties"] as IUpp;
			}
		}


		public IOutput Output
		{
			get
			{
				// The Output bar must be an ICommandControl or the cast throws; null is returned
				// when its control is not an IOutput.
				return ((ICommandControl)Bars["Output"]).Control as IOutput;
			}
		}


		public IBars Bars
		{
			get
			{
				return UIExtension.Bars;
			}
		}


		public IntPtr OwnerWindowHandle
		{
			get
			{
				return mOwnerWindowHandle;
			}

			set
			{
				mOwnerWindowHandle = value;
				// Applies the new handle as the Win32 owner at once instead of waiting for the
				// next activation.
				UpdateWindowChain();
			}
		}


		Icon IMainForm.Icon
		{
			set
			{
				// Builds a WPF image from the GDI icon handle at the icon's own size; null removes
				// the window icon.
				Icon = value == null
					? null
					: Imaging.CreateBitmapSourceFromHIcon(
						value.Handle,
						Int32Rect.Empty,
						BitmapSizeOptions.FromEmptyOptions());
			}
		}


		public void Activate()
		{
			// Does nothing while the window is hidden.
			if (IsVisible)
			{
				base.Activate();
			}
		}


		void IMainForm.Close()
		{
			// Routed through SafeClose so a call from another thread closes on the dispatcher.
			SafeClose();
		}


		public void SetNormalIfMinimized()
		{
			if (WindowState == WindowState.Minimized)
				WindowState = WindowState.Normal;
		}


		public void UpdateFormPositions()
		{
			// Width and Height are adjusted first because the Left and Top adjustments take the
			// already updated size as input.
			Width = FormPositions.UpdateWidthPosition(Width);
			Height = FormPositions.UpdateHeightPosition(Height);
			Left = FormPositions.UpdateLeftPosition(Left, Width);
			Top = FormPositions.UpdateTopPosition(Top, Height);
		}


		public DialogResult ShowDialog(CommonDialog dialog)
		{
			Guard.ThrowIf.Argument.IsNull(dialog, nameof(dialog));
			// Passing this window makes it the owner of the WinForms dialog through the
			// IWin32Window handle below.
			return dialog.ShowDialog(this);
		}


		public DialogResult ShowDialog(System.Windows.Forms.Form dialog)
		{
			Guard.ThrowIf.Argument.IsNull(dialog, nameof(dialog));
			// In silent mode the form is never shown and OK is returned as if the user had
			// accepted it.
			return global::Prisarix.CwPlatform.Silent ? System.Windows.Forms.DialogResult.OK : dialog.ShowDialog(this);
		}


		public DialogResult ShowMessage(string message)
		{
			Guard.ThrowIf.Argument.IsNull(message, nameof(message));

			return MessageBox.Show(this, message);
		}


		public DialogResult ShowMessage(string message, string caption)
		{
			Guard.ThrowIf.Argument.IsNull(message, nameof(message));
			Guard.ThrowIf.Argument.IsNull(caption, nameof(caption));

			return MessageBox.Show(this, message, caption);
		}


		public DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons)
		{
			Guard.ThrowIf.Argument.IsNull(message, nameof(message));
			Guard.ThrowIf.Argument.IsNull(caption, nameof(caption));

			return MessageBox.Show(this, message, caption, buttons);
		}


		public DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			Guard.ThrowIf.Argument.IsNull(message, nameof(message));
			Guard.ThrowIf.Argument.IsNull(caption, nameof(caption));

			return MessageBox.Show(this, message, caption, buttons, icon);
		}

		#endregion // Own

		#region IFrameOld

		public string Text
		{
			get
			{
				return Title;
			}

			set
			{
				Guard.ThrowIf.Argument.IsNull(value, nameof(value));

				Title = value;
			}
		}

		public bool Enabled
		{
			get
			{
				return IsEnabled;
			}

			set
			{
				IsEnabled = value;
			}
		}


		public bool Visible
		{
			get
			{
				return IsVisible;
			}


			set
			{
				// Showing goes through the IControl path so the recent project list is refreshed
				// first.
				if (value)
					((IControl)this).Show();
				else
					Hide();
			}
		}


		public Point Location
		{
			get
			{
				// WPF coordinates are doubles; the casts truncate toward zero, so 10.7 becomes 10.
				return new Point((int)Left, (int)Top);
			}

			set
			{
				Left = value.X;
				Top = value.Y;
			}
		}


		public Size Size
		{
			get
			{
				return new Size((int)Width, (int)Height);
			}

			set
			{
				Width = value.Width;
				Height = value.Height;
			}
		}


		public object ParentControl
		{
			set
			{
				// Only values exposing a Win32 handle are taken; anything else, including null,
				// leaves the owner unchanged.
				if (value is System.Windows.Forms.IWin32Window owner)
				{
					OwnerWindowHandle = owner.Handle;
				}
			}
		}

		#endregion // IFrameOld

		#region IControl

		void IControl.Show()
		{
			RecentProjectCommand.Update();
			base.Show();
		}


		void IControl.Hide()
		{
			base.Hide();
		}


		IntPtr IWin32Window.Handle
		{
			get
			{
				WindowInteropHelper interop = new WindowInteropHelper(this);
				// EnsureHandle creates the HWND if the window has not been shown yet, so WinForms
				// dialogs and message boxes can be owned by it at any time.
				return interop.EnsureHandle();
			}
		}

		#endregion // IControl
		#endregion // IMainForm Members
	
		#region Public UR

		internal bool ExitRequested { get; set; }
		internal Prisarix.Studio.UI.Controls.DockHost Docking { get; }

		public MainWindow(Prisarix.Studio.Core.IDirectories directories)
		{
			Guard.ThrowIf.Argument.IsNull(directories, nameof(directories));

			// The XAML elements used below (StatusMessage, StatusProgress, DockManager,
			// ToolBarHost) exist only after InitializeComponent.
			this.InitializeComponent();

			mDirectories = directories;
			_status = new StatusBarWrapper(StatusMessage, StatusProgress);
			Docking = new Prisarix.Studio.UI.Controls.DockHost(DockManager);
			// Placement is restored at SourceInitialized, when the HWND exists but before the
			// window is shown.
			SourceInitialized += delegate { OnSourceInitialized(); };
			Activated += delegate { UpdateWindowChain(); };
			Loaded += delegate { LoadLayoutOnce(); };
			ToolBarHost.MouseEnter += delegate { ActivateFromDrawing(); };
		}


		internal void SetEnabled(bool value)
		{
			// Only the docking area and the tool bar are toggled; the window itself stays enabled.
			OnUiThread(delegate {
				DockManager.IsEnabled = value;
				ToolBarHost.IsEnabled = value;
			});
		}


		internal void SetCursor(System.Windows.Input.Cursor cursor)
		{
			OnUiThread(delegate {
				Cursor = cursor;
			});
		}


		internal void SafeClose()
		{
			// Close is marshalled to the dispatcher; OnClosing below decides whether the window
			// really closes.
			OnUiThread(base.Close);
		}


		internal void SaveState()
		{
			// Layout is written here; placement and tool bands are written by SaveWindowState.
			Docking.SaveLayout(LayoutFile);
			SaveWindowState();
		}


		internal void ResetLayout()
		{
			// Defaults come from the Settings folder of the installation, for both the current and
			// the legacy layout file.
			Docking.ResetLayout(
				DefaultSettingsFile(LayoutFileName),
				DefaultSettingsFile(LegacyLayoutFileName));
		}


		internal void LoadToolBandPlaces()
		{
			if (ToolBar is ToolBarAdapter adapter)
			{
				ToolBandPlaces.Load(adapter.Bands(), ToolBandsFile);
			}
		}


		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			Guard.ThrowIf.Argument.IsNull(e, nameof(e));

			// Base runs first so Closing handlers see the event before the cancel decision below;
			// state is saved on every close attempt, even one that ends cancelled.
			base.OnClosing(e);
			SaveWindowState();
			if (ExitRequested)
			{
				return;
			}

			// Unless an exit was requested the window is not closed here: it is hidden, the studio
			// is asked to quit, or, while the studio is busy, nothing happens and the window stays
			// open.
			e.Cancel = true;
			if (Startup.HideWhenClose)
			{
				Hide();
			}
			else if (!Prisarix.Studio.Core.Studio.Instance.IsBusy)
			{
				Prisarix.Studio.Core.Studio.Instance.Quit();
			}
		}


		protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
		{
			Guard.ThrowIf.Argument.IsNull(e, nameof(e));

			base.OnKeyDown(e);
			// Escape minimizes only on systems other than Windows and only when no earlier handler
			// took the key.
			if (e.Handled
				|| (e.Key != Key.Escape)
				|| (OS.CurrentOS == OsType.Windows))
			{
				return;
			}

			e.Handled = true;
			WindowState = WindowState.Minimized;
		}


		private void SaveWindowState()
		{
			// Tool band places are saved only when the tool bar is the ToolBarAdapter
			// implementation.
			WindowPlacement.Save(this, PlacementFile);
			if (ToolBar is ToolBarAdapter adapter)
			{
				ToolBandPlaces.Save(adapter.Bands(), ToolBandsFile);
			}
		}


		private string SettingsFile(string name)
		{
			return OS.PathCombiner.Combine(mDirectories.LocalUserSettings, name);
		}


		private string DefaultSettingsFile(string name)
		{
			return OS.PathCombiner.Combine(
				mDirectories.ProgramInstallation,
				DefaultSettingsFolder,
				name);
		}


		private void OnSourceInitialized()
		{
			// When a saved placement was applied, Manual startup location keeps WPF from
			// repositioning the window over the loaded Left and Top.
			if (WindowPlacement.Load(this, PlacementFile))
			{
				WindowStartupLocation = WindowStartupLocation.Manual;
			}

			IntPtr handle = new WindowInteropHelper(this).Handle;
			// The hook needs the HwndSource, which exists from SourceInitialized on; the
			// null-conditional call skips it when no source is found.
			HwndSource.FromHwnd(handle)?.AddHook(KeepFocusMessage.Hook);
			if (OS.CurrentOS == OsType.Windows)
			{
				// On Windows the minimize button bit is cleared from the window style. 64-bit
				// processes use the Ptr entry points, which 32-bit user32 does not export, hence
				// the size check. Example: style 0x00CF0000 masked with ~0x00020000 becomes
				// 0x00CD0000.
				long style = IntPtr.Size == 8 ? GetWindowLongPtr(handle, GWL_STYLE).ToInt64() : GetWindowLong32(handle, GWL_STYLE);
				if (IntPtr.Size == 8)
					_ = SetWindowLongPtr(handle, GWL_STYLE, new IntPtr(style & ~WS_MINIMIZEBOX));
				else
					_ = SetWindowLong32(handle, GWL_STYLE, (int)(style & ~WS_MINIMIZEBOX));
			}
		}


		private void LoadLayoutOnce()
		{
			// Loaded can be raised again for the same window; the flag keeps the layout from being
			// loaded twice.
			if (_layoutLoaded)
			{
				return;
			}

			_layoutLoaded = true;
			try
			{
				// IO and access failures while preparing these files are only traced; the layout
				// is still loaded below from whatever the user folder holds.
				mDirectories.MoveLocalSettings(LayoutFileName);
				mDirectories.MoveLocalSettings(LegacyLayoutFileName);
			}
			catch (Exception exception)
				when ((exception is IOException) || (exception is UnauthorizedAccessException))
			{
				Trace.WriteLine(
					"Default dock layout is not copied to " +
					mDirectories.LocalUserSettings +
					": " +
					exception.Message);
			}

			Docking.LoadLayout(LayoutFile, LegacyLayoutFile);
		}


		private void UpdateWindowChain()
		{
			// A zero handle clears the owner. Reapplied on every activation as well as when
			// OwnerWindowHandle changes.
			new WindowInteropHelper(this).Owner = mOwnerWindowHandle;
		}


		private void ActivateFromDrawing()
		{
			// Moving the mouse over the tool bar activates this window only when it is inactive
			// and IsDrawingInFront holds.
			if (!IsActive && IsDrawingInFront())
			{
				Activate();
			}
		}


		private bool IsDrawingInFront()
		{
			IntPtr host = new WindowInteropHelper(this).Handle;
			IntPtr owner = GetWindow(host, GW_OWNER);
			// No owner counts as in front; otherwise the foreground window must be the top-level
			// ancestor of the owner.
			return (owner == IntPtr.Zero)
				|| (GetForegroundWindow() == GetAncestor(owner, GA_ROOT));
		}


		private void OnUiThread(Action action)
		{
			// Runs inline on the UI thread; other threads block on a synchronous Invoke, so the
			// call returns only after the work is done and its exceptions reach the caller.
			if (Dispatcher.CheckAccess())
			{
				action();
			}
			else
			{
				Dispatcher.Invoke(action);
			}
		}


		/// <summary>
		/// Standard Win32 values for GetWindowLong, GetWindow and GetAncestor.
		/// </summary>
		private const int GWL_STYLE = -16;
		private const long WS_MINIMIZEBOX = 0x00020000L;
		private const uint GW_OWNER = 4;
		private const uint GA_ROOT = 2;

		private const string LayoutFileName = "MainWindow.Layout.xml";
		private const string LegacyLayoutFileName = "MainForm.Docking.config";
		private const string PlacementFileName = "MainWindow.Placement.xml";
		private const string ToolBandsFileName = "MainWindow.ToolBands.xml";
		private const string DefaultSettingsFolder = "Settings";

		[DllImport("user32.dll")]
		private static extern IntPtr GetForegroundWindow();

		[DllImport("user32.dll")]
		private static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);

		[DllImport("user32.dll")]
		private static extern IntPtr GetAncestor(IntPtr hWnd, uint gaFlags);

		[DllImport("user32.dll", EntryPoint = "GetWindowLongPtrW")]
		private static extern IntPtr GetWindowLongPtr(IntPtr hWnd, int nIndex);

		[DllImport("user32.dll", EntryPoint = "SetWindowLongPtrW")]
		private static extern IntPtr SetWindowLongPtr(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

		[DllImport("user32.dll", EntryPoint = "GetWindowLongW")]
		private static extern int GetWindowLong32(IntPtr hWnd, int nIndex);

		[DllImport("user32.dll", EntryPoint = "SetWindowLongW")]
		private static extern int SetWindowLong32(IntPtr hWnd, int nIndex, int dwNewLong);

		private readonly Prisarix.Studio.Core.IDirectories mDirectories;
		private readonly StatusBarWrapper _status;
		/// <summary>
		/// Kept so the owner can be reapplied on each activation; zero means no owner.
		/// </summary>
		private IntPtr mOwnerWindowHandle;
		private bool _layoutLoaded;

		/// <summary>
		/// Paths are rebuilt on each read inside the user's local settings folder.
		/// </summary>
		private string LayoutFile => SettingsFile(LayoutFileName);
		private string LegacyLayoutFile => SettingsFile(LegacyLayoutFileName);
		private string PlacementFile => SettingsFile(PlacementFileName);
		private string ToolBandsFile => SettingsFile(ToolBandsFileName);

		#endregion // Public UR
	}
}
