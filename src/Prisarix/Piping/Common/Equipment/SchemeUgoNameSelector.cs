/*
 * Serves as a selection source for an object editor: Select forwards to the wrapped vertical pipe
 * fixture's SelectSchemeUgoName and returns whatever it yields.
 */
using Prisarix.Kit.Editors;

namespace Prisarix.Piping.Common.Equipment
{
    public class SchemeUgoNameSelector : ISelectObjectEditorSelector
    {
        readonly TbVerticalPipeFixtureBase _pipe;

        public SchemeUgoNameSelector(TbVerticalPipeFixtureBase pipe)
        {
            _pipe = pipe;
        }

        #region ISelectObjectEditorSelector Members

        public object Select()
        {
            return this._pipe.SelectSchemeUgoName();
        }

        #endregion
    }
}
