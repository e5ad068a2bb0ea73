/*
 * Registers Electrica as an AI product by passing the fixed name and both dependencies to
 * CommonAiProduct. The null checks in the body run only after the base constructor has already
 * received those arguments.
 */
using Prisarix.CAE.AiTools;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Electrica.AddIn
{
    [Component]
    internal sealed class ElectricaAiProduct : CommonAiProduct
    {
        private const string Name = "Electrica";

        public ElectricaAiProduct(IApplicationInformation application, ICommonTools common)
            : base(Name, application, common)
        {
            Guard.ThrowIf.Argument.IsNull(application, nameof(application));
            Guard.ThrowIf.Argument.IsNull(common, nameof(common));
        }
    }
}
