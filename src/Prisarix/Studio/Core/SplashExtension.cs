using System.Threading;
using System.Windows.Forms;
using static Prisarix.OS;
using Prisarix.Platform.FormExtension;
using Prisarix.Studio.UI.Forms;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Platform.Platform;

namespace Prisarix.Studio.Core
{
	[Component]
	public sealed class SplashExtension : IExtension
	{
		private static Thread         _splashThread;
		private static Splash         _splash;
		private static readonly object LockObj   = new object();

		/// <summary>
		/// The splash runs its own dialog loop on a separate thread so startup is not blocked by
		/// it.
		/// </summary>
		public static void Show()
		{
			_splashThread = new Thread(ShowSplash);
			_splash       = new Splash();
			_splashThread.Start();
		}

		private static void ShowSplash()
		{
			ExceptionLogger.ExceptionOccured += OnExceptionOccured;
			_splash.Shown += (sender, e) => { if (_splashThread == null) _splash.Close(); };
			_splash.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
		}

		public static void HideSplash()
		{
			lock (LockObj)
			{
				if (_splashThread != null)
				{
					ExceptionLogger.ExceptionOccured -= OnExceptionOccured;
					// Clearing the thread makes further calls do nothing, for example when an
					// exception arrives after the splash is closed; it is cleared first, so a splash
					// not shown yet closes itself once shown (ShowSplash).
					_splashThread = null;
					// Close has to run on the splash's thread, so it is marshalled through Invoke.
					if (_splash.Created) _splash.Invoke(new CloseDelegate(_splash.Close));
				}
			}
		}

		public void OnAddInsUpdate(IStudio studio, IPlugIn addin)
		{
			_splash?.AddItem(addin);
		}

		public void OnConnect(IStudio studio)
		{
		}

		public void OnDisconnect(IStudio studio)
		{
		}

		public void OnStartUp(IStudio studio)
		{
		}

		public void OnShutDown(IStudio studio)
		{
		}

		/// <summary>
		/// Any logged exception closes the splash so it does not sit over an error dialog.
		/// </summary>
		private static void OnExceptionOccured(object sender, System.EventArgs e)
		{
			HideSplash();
		}

		private delegate void CloseDelegate();
	}
}
