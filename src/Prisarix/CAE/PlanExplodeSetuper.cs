/*
 * Shows the explode parameters dialog, which may edit the parameters in place. It then turns the
 * user's choice of objects into the two flags passed to ICwCadExploder.SetupExplode. A cancelled
 * dialog returns false and leaves the exploder unconfigured.
 */
using System;

using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Module.DwgExploder;

namespace Prisarix.CAE
{
    public sealed class PlanExplodeSetuper : IPlanExplodeSetuper
    {
        #region Services

        private readonly IExplodeParametersForm _setupForm;
        private readonly ICwCadExploder _cwCadExploder;

        #endregion

        #region Constructor

        public PlanExplodeSetuper(IExplodeParametersForm parametersForm, ICwCadExploder cwCadExploder)
        {
            Guard.ThrowIf.Argument.IsNull(parametersForm, nameof(parametersForm));
            Guard.ThrowIf.Argument.IsNull(cwCadExploder, nameof(cwCadExploder));

            _setupForm = parametersForm;
            _cwCadExploder = cwCadExploder;
        }

        #endregion

        #region IPlanExplodeSetuper

        /// <summary>
        /// Mapping: All gives (false, false), ModelAndDecoration gives (true, false), and Model
        /// gives (true, true). Any other ExplodeObjects value throws ArgumentOutOfRangeException
        /// after the dialog has already closed.
        /// </summary>
        public bool SetupExplode(ExplodeParameters explodeParameters)
        {
            var dialogResult = _setupForm.ShowDialog(explodeParameters);
            if (dialogResult == false) return false;

            switch (_setupForm.ExplodeObjects)
            {
                case ExplodeObjects.All:
                    _cwCadExploder.SetupExplode(false, false);
                    break;
                case ExplodeObjects.ModelAndDecoration:
                    _cwCadExploder.SetupExplode(true, false);
                    break;
                case ExplodeObjects.Model:
                    _cwCadExploder.SetupExplode(true, true);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return true;
        }

        #endregion
    }
}
