/*
 * Picks a drawing color for a panel object by its runtime type, splitting UTP switch panels
 * further by cross-panel type. The interface method only forwards to the static GetColor, so
 * internal and interface callers get the same color.
 */
namespace Prisarix.SCS
{
    using Prisarix.Utils;

    public sealed class PanelColorResolver : IPanelColorResolver
    {
        #region PUBLIC METHODS

        internal static CwColor GetColor(object obj)
        {
            if (obj is ScsSwitchUtpPanel panel)
            {
                // Cross-panel types not listed here do not return from this switch and fall
                // through to the type checks below.
                switch (panel.CrossPanelType)
                {
                    case ScsPanelTypeEnum.SCS_CROSS:
                        return CwColors.MediumBlue;
                    case ScsPanelTypeEnum.INTERMEDIATE_CROSS:
                        return CwColors.MediumBlue;
                    case ScsPanelTypeEnum.MAIN_CROSS:
                        return CwColors.MediumBlue;
                    case ScsPanelTypeEnum.PHONE_CROSS:
                        return new CwColor(50, 50, 50);
                    case ScsPanelTypeEnum.SECOND_VIEW:
                        return new CwColor(50, 50, 50);
                }
            }

            //определяем коммутаторную панель
            if (obj is ScsCommutatorPanel)
            {
                return new CwColor(50, 50, 50);
            }

            //определяем панель-органайзер
            if (obj is ScsOrganaizerPanel)
            {
                return CwColors.Maroon;
            }

            //определяем панель розетки
            if (obj is ScsSwitchSocketPanel)
            {
                return new CwColor(60, 120, 0);
            }

            // Default for any object that matched none of the checks above, including null, since
            // an is-check on null is false.
            return CwColors.Blue;
        }

        #endregion

        #region IPanelColorResolver Members

        /// <summary>
        /// Explicit implementation, so the method shows only through the interface while reusing
        /// the static logic.
        /// </summary>
        CwColor IPanelColorResolver.GetColor(object obj)
        {
            return GetColor(obj);
        }

        #endregion
    }
}
