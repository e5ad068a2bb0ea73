using System;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Utils;

namespace Prisarix.Acad.Quad_commands.Commands
{
    [QuadGroupDescription(typeof(CommonPrisarixCommandsQuadGroupAttribute))]
    public sealed class CommonPrisarixCommandsQuadGroupDescription : QuadGroupDescription
    {
        private readonly IApplicationInformation _applicationInformation;

        public CommonPrisarixCommandsQuadGroupDescription(IApplicationInformation applicationInformation)
        {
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
            _ => throw new ArgumentOutOfRangeException()
        };

        /// <summary>
        /// The group caption is the running application's name rather than a localized string.
        /// </summary>
        public override string Text => _applicationInformation.ApplicationName;
    }
}
