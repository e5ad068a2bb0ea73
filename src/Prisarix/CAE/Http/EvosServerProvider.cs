/*
 * Chooses between an HTTP and an in-process implementation of the Evos API client and server
 * launcher. IsHttp, true by default only on Windows, picks both together on every property read,
 * so setting it at runtime redirects later callers without rebuilding anything. The auto-test flag
 * always goes to the in-process client, whichever mode is active.
 */
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Http.Interfaces;
using System.Net.Http.Headers;
using Prisarix.Utils;
using Prisarix.CAE.Http.InProcessClient;

namespace Prisarix.CAE.Http
{
    [Component(Singletone = true)]
	internal class EvosServerProvider : IEvosServerProvider
    {
        public bool IsHttp { get; set; } = OS.CurrentOS == OsType.Windows;
        private readonly IInProcessEvosApiClient _inProcessEvosApiClient;
        private readonly IHttpEvosApiClient _httpEvosApiClient;
		private readonly IInProcessEvosServerLauncher _inProcessEvosServerLauncher;
		private readonly IHttpEvosServerLauncher _httpEvosServerLauncher;
        public EvosServerProvider(
			IInProcessEvosApiClient inProcessEvosApiClient,
			IHttpEvosApiClient httpEvosApiClient,
			IInProcessEvosServerLauncher inProcessEvosServerLauncher,
			IHttpEvosServerLauncher httpEvosServerLauncher)
        {
			Guard.ThrowIf.Argument.IsNull(httpEvosServerLauncher, nameof(httpEvosServerLauncher));
			Guard.ThrowIf.Argument.IsNull(inProcessEvosServerLauncher, nameof(inProcessEvosServerLauncher));
			Guard.ThrowIf.Argument.IsNull(httpEvosApiClient, nameof(httpEvosApiClient));
			Guard.ThrowIf.Argument.IsNull(inProcessEvosApiClient, nameof(inProcessEvosApiClient));

			_inProcessEvosApiClient = inProcessEvosApiClient;
            _httpEvosApiClient = httpEvosApiClient;
            _inProcessEvosServerLauncher = inProcessEvosServerLauncher;
            _httpEvosServerLauncher = httpEvosServerLauncher;
        }

        /// <summary>
        /// Both properties read IsHttp on each access, so a caller that stored the returned object
        /// keeps the old mode after IsHttp changes.
        /// </summary>
        public IEvosApiClient EvosApiClient => IsHttp ? _httpEvosApiClient : (IEvosApiClient)_inProcessEvosApiClient;
        public IEvosServerLauncher EvosServerLauncher => IsHttp ? _httpEvosServerLauncher : (IEvosServerLauncher)_inProcessEvosServerLauncher;

		public bool IsActiveEvosAutoTests { get { return _inProcessEvosApiClient.IsActiveEvosAutoTests; }set { _inProcessEvosApiClient.IsActiveEvosAutoTests = value; } }
    }
}
