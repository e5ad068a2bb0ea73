/*
 * Builds a composite check for heating networks. It sets its display text and check name from
 * localized strings, then attaches three child checks that all run on the same net: the heating
 * trunk integrity check, which also needs the net service, a 180-degree turn check on traces and a
 * one-plane check.
 */
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.ChecksLib.Checks;
using Prisarix.Piping.Common.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.Heating.AddIn
{
    /// <summary>
    /// Реализует проверку для сетей системы отопления.
    /// </summary>
    public sealed class HtIntegrityCheck : CaeBaseCheck
    {
        /// <inheritdoc />
        public HtIntegrityCheck(IAcadNet net, IAcadNetService netService)
            : base(net)
        {
            // Only the net is passed to the base class, so the net service is checked here because
            // it is handed to the trunk integrity child.
            Guard.ThrowIf.Argument.IsNull(netService, nameof(netService));
            
            Text = PipingCommonLocalizationDictionary.Целостность_сети_отопления.GetLocalizedString();

            NameOfCheck = PipingCommonLocalizationDictionary.HtPipeIntegrityCheck.GetLocalizedString();

            // The child checks are added in the order they appear here.
            AddChildCheck(new HtNetIntegrityCheck(net, netService));

            AddChildCheck(new CaeTrace180TurnCheck(net));

            AddChildCheck(new CaeOnePlaneCheck(net));
        }
    }
}
