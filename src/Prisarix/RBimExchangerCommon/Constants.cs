/*
 * String constants shared by both sides: two pipe names, one per direction, and two sender tags.
 */
namespace Prisarix.RBimExchangerCommon
{
    public class Constants
    {
        public const string FromRevitMessage="FromRevit";
        public const string FromProjectStudioMessage="FromPs";
        public const string RevitToPsPipeName = "RevitToProjectStudioPipe";
        public const string PsToRevitPipeName = "ProjectStudioToRevitPipe";
    }
}
