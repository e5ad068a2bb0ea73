/*
 * Quad-menu command that passes the whole selection to a ShowPropertyPageCommandAction, built on
 * each call around the IPropertyGridService stored by the constructor. Support asks a new
 * ShowPropertyPageCommandSupportChecker, and SupportMultipleObjects is true.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.CAE.CadContextMenu.ShowPropertyPage;
using Prisarix.Platform.Localization;
using static Prisarix.Guard.ThrowIf;

namespace Prisarix.CAE.Quad_commands
{
    [CommonPrisarixCommandsQuadGroup]
    public sealed class ShowPropertyPageQuadCommand : IQuadMenuCommand
    {
        private readonly IPropertyGridService _propertyGridService;

        public ShowPropertyPageQuadCommand(IPropertyGridService propertyGridService)
        {
            // The service is checked with Argument.IsNull before it is kept for the actions.
            Argument.IsNull(propertyGridService, nameof(propertyGridService));
            _propertyGridService = propertyGridService;
        }

        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            var checker = new ShowPropertyPageCommandSupportChecker();
            return checker.Support(objects);
        }

        public void Invoke(ReadOnlyCollection<IAcadObject> objects)
        {
            // Nothing carries over between calls except the property grid service.
            var action = new ShowPropertyPageCommandAction(_propertyGridService);
            action.Invoke(objects);
        }

        public bool SupportMultipleObjects => true;

        public string Name => "CW_PROPERTIES";

        public string Label => CadToolwareLocalizationDictionary.КвадратМеню_Свойства.GetLocalizedString();
    }
}
