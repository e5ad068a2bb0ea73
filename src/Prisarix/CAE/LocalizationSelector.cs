/*
 * Adapts a SystemSettings instance to ISelectObjectEditorSelector, so that each Select call
 * returns the result of its SelectLocalization.
 */
using Prisarix.Kit.Editors;

namespace Prisarix.CAE
{
    public class LocalizationSelector : ISelectObjectEditorSelector
    {
        private readonly SystemSettings _settings;

        public LocalizationSelector(SystemSettings settings)
        {
            _settings = settings;
        }

        public object Select()
        {
            return _settings.SelectLocalization();
        }
    }
}
