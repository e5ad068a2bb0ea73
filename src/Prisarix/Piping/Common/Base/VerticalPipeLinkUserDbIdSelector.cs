using System;
using Prisarix.Data.UI;

namespace Prisarix.Piping.Common.Base
{
    /// <summary>
    /// Provides the database id type of a given coupling for type selection in the UI.
    /// </summary>
    public class VerticalPipeLinkUserDbIdSelector: IObjectTypeSelector
    {
        private readonly TbVerticalPipeLinkup _pipeLinkup;

        public VerticalPipeLinkUserDbIdSelector(TbVerticalPipeLinkup pipeLinkup)
        {
            _pipeLinkup = pipeLinkup;
        }

        /// <summary>
        /// Вернуть тип пользовательского идентификатора муфты.
        /// </summary>
        /// <returns>Тип пользовательского идентификатора в базе данных.</returns>
        public Type SelectType()
        {
            // The coupling given to the constructor is not null-checked; a null one fails here.
            return _pipeLinkup.UserDbIdType;
        }
    }
}
