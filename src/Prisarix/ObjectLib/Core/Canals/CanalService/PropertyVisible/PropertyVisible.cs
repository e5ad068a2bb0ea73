/*
 * Three visibility rules for filter properties, each exposing a Visible flag that is computed
 * afresh on every read from the injected providers. Two of them need the application to be of the
 * ModelOperator type, plus either a selected canal or a fire-proof mode other than None. The third
 * needs only a selected canal. Constructors reject null providers, so Visible never dereferences a
 * null dependency.
 */
using System;
using System.Linq.Expressions;
using Prisarix.Kit.Reflection;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using ScsFireProofObjectMode = Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines.FireProofCableMode;

namespace Prisarix.ObjectLib.Core.Canals.CanalService.PropertyVisible
{
    /// <summary>
    /// Serves only as a container that groups the nested visibility providers.
    /// </summary>
    public class PropertyVisible
    {
        public sealed class HasFireProofCanalOption : IFilterPropertyProvider
        {
            readonly ICanalOptionsProvider _options;
            readonly IApplicationInformation _applicationInformation;

            public HasFireProofCanalOption(
                ICanalOptionsProvider options, 
                IApplicationInformation applicationInformation)
            {
                // The application information is checked first, so when both arguments are null
                // the exception names applicationInformation.
                Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
                Guard.ThrowIf.Argument.IsNull(options, nameof(options));

                _options = options;
                _applicationInformation = applicationInformation;
            }

            /// <summary>
            /// Not cached, so the result follows changes to the selected canal between reads.
            /// </summary>
            public Boolean Visible => 
                _applicationInformation.ApplicationType == ApplicationTypeEnum.ModelOperator
                && _options.SelectedCanal != null;
        }

        public sealed class HasFireProofSystemsCanalOption : IFilterPropertyProvider
        {
            readonly ICanalOptionsProvider _options;
            readonly IApplicationInformation _applicationInformation;

            public HasFireProofSystemsCanalOption(
                ICanalOptionsProvider options,
                IApplicationInformation applicationInformation)
            {
                Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
                Guard.ThrowIf.Argument.IsNull(options, nameof(options));

                _options = options;
                _applicationInformation = applicationInformation;
            }

            /// <summary>
            /// For example, a ModelOperator application with FireProofMode None gives false, and
            /// any other application type gives false whatever the mode.
            /// </summary>
            public Boolean Visible =>
                _applicationInformation.ApplicationType == ApplicationTypeEnum.ModelOperator
                && _options.FireProofMode != ScsFireProofObjectMode.None;
        }

        public sealed class HasSelectedCanal : IFilterPropertyProvider
        {
            readonly ICanalOptionsProvider _options;

            public HasSelectedCanal(
                ICanalOptionsProvider options)
            {
                Guard.ThrowIf.Argument.IsNull(options, nameof(options));

                _options = options;
            }

            /// <summary>
            /// Unlike the two rules above, this one does not check the application type.
            /// </summary>
            public Boolean Visible => _options.SelectedCanal != null;
        }
    }
}
