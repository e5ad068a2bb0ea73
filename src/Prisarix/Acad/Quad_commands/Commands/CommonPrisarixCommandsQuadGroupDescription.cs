/*
 * Describes a quad-menu command group whose identifier is picked from the running application type
 * and whose caption is that application's name. Id and Text both read the injected application
 * information on each access, so they follow whatever type and name it reports at that moment.
 */
using System;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Utils;

namespace Prisarix.Acad.Quad_commands.Commands
{
    /// <summary>
    /// The attribute's argument is the group attribute type that this description is declared for.
    /// </summary>
    [QuadGroupDescription(typeof(CommonPrisarixCommandsQuadGroupAttribute))]
    public sealed class CommonPrisarixCommandsQuadGroupDescription : QuadGroupDescription
    {
        /// <summary>
        /// This is the only state; Id and Text both read from it, and it is set once in the
        /// constructor and never replaced.
        /// </summary>
        private readonly IApplicationInformation _applicationInformation;

        public CommonPrisarixCommandsQuadGroupDescription(IApplicationInformation applicationInformation)
        {
            // A null source is rejected at construction, so Id and Text never dereference null
            // later.
            Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));

            _applicationInformation = applicationInformation;
        }

        /// <summary>
        /// Each application type gets its own fixed group Id; an unlisted type throws, so adding an
        /// application type requires a new entry here.
        /// </summary>
        public override string Id => _applicationInformation.ApplicationType switch
        {
            ApplicationTypeEnum.Systems => "00166A9D-F2B9-4e1c-AB7D-F1C50A91B626",
            ApplicationTypeEnum.Mains => "7ED6119B-47C1-4997-BC9B-2093DEA8BDC8",
            ApplicationTypeEnum.Vik => "9D677AEF-C5B3-4194-AC12-26D0A748E28E",
            ApplicationTypeEnum.CadToolware => "8BC452B6-86E9-453d-817A-9BA5FA2EDC9E",
            ApplicationTypeEnum.Nis => "2D7DEBE0-F308-4971-8826-C417DFA1F6C6",
            ApplicationTypeEnum.Domovoy => "9CE7EF58-C266-49AA-A5FA-16069E0433DD",
            ApplicationTypeEnum.Electrica => "AE4B49B7-2366-49EB-9400-A552B6105A21",
            ApplicationTypeEnum.SCS => "71DD75C4-68B0-4679-8112-0807CD2FDCDB",
            ApplicationTypeEnum.OPS => "AD5C12DF-2142-4367-A833-69358881D8FF",
            ApplicationTypeEnum.WaterSupply => "4A05E37C-A820-46E2-A6C7-3DA145FA53ED",
            ApplicationTypeEnum.Heating => "8A623185-7A34-40C3-BFE7-03D3AC8C7C5F",
            ApplicationTypeEnum.ASU => "7BAF816E-16A6-4665-A6A1-D743B427B829",
            _ => throw new ArgumentOutOfRangeException()
        };

        /// <summary>
        /// The group caption is the running application's name rather than a localized string.
        /// </summary>
        public override string Text => _applicationInformation.ApplicationName;
    }
}
