/*
 * Registers SCS with the shared AI tooling under the name "SCS". The CommonAiProduct base class
 * does the work, using the application information and common tools passed in.
 */
using Prisarix.CAE.AiTools;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.SCS.AddIn {
    /// <summary>
    /// Сборка позволяющая ИИ стартанить утилиты проекта.
    /// </summary>
    [Component]
    internal sealed class ScsAiProduct : CommonAiProduct {
        private const string Name = "SCS";

        public ScsAiProduct(IApplicationInformation application, ICommonTools common) : base(Name, application, common) {
            Guard.ThrowIf.Argument.IsNull(application, nameof(application));
            Guard.ThrowIf.Argument.IsNull(common, nameof(common));
        }
    }
}
