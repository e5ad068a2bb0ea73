/*
 * Starts a background worker that loops forever with a one-minute pause per pass. It starts only
 * when the CAD platform is AutoCad or EvviVel and the product language is Russian. StartChecking
 * calls RunBackgroundWorker, whose call is compiled in because EtmSendEnabled is defined at the
 * top of this file. IsEtnmSupported checks the platform and reads the language from the injected
 * globals service. A separate handler sets the main form's internet status to Connected.
 */
#define EtmSendEnabled

using System;
using System.ComponentModel;
using System.Diagnostics;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.IFaces;
using Prisarix.CAE.Project;
using Prisarix.Platform.Application;
using Prisarix.Studio.UI;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.Modul
{
    /// <summary>
    /// Сервис, ответственный за проверку доступа в Интернет.
    /// </summary>
    [Component]
    public sealed class CheckInternetConnectionService : ICheckInternetConnectionService
    {
        private readonly IGlobVarsService _globVarsService;

        public CheckInternetConnectionService(IGlobVarsService globVarsService)
        {
            // Throws at construction on a null service, so IsEtnmSupported can read the language
            // without a null check.
            Guard.ThrowIf.Argument.IsNull(globVarsService, nameof(globVarsService));
            _globVarsService = globVarsService;
        }

        public void StartChecking()
        {
            RunBackgroundWorker();
        }

        /// <summary>
        /// Запустить background worker.
        /// </summary>
        [Conditional("EtmSendEnabled")]
        void RunBackgroundWorker()
        {
            if (!IsEtnmSupported)
                return;
            // Each call creates a new worker, so calling StartChecking twice runs two loops.
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += CheckInternetStatus;
            // RunWorkerAsync raises DoWork on a thread-pool thread, so CheckInternetStatus runs
            // off the caller's thread.
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Поддержка ETM SendMail.
        /// </summary>
        public bool IsEtnmSupported
        {
            get
            {
                // Both conditions must hold: AutoCad with English gives false, and no worker
                // starts.
                return (CwPlatform.CadPlatform == CadPlatform.AutoCad
                        || CwPlatform.CadPlatform == CadPlatform.EvviVel)
                       && _globVarsService.Language == ProductLanguage.Russian;
            }
        }

        void CheckInternetStatus(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // ReSharper disable once InfiniteLoopStatement
            while (1 == 1)
            {
                // TimeSpan(days, hours, minutes, seconds), here one minute.
                System.Threading.Thread.Sleep(new TimeSpan(0, 0, 1, 0));
            }
        }

        void EtmSendMailOnCheckCompleted(object sender, EventArgs e)
        {
            // Sets Connected whatever the sender or event arguments are.
            CaeAddin.Studio.MainForm.Status.InternetStatus = InternetStatus.Connected;
        }
    }
}
