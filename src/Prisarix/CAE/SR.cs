using Prisarix.Platform.Localization;

namespace Prisarix.CAE
{
    /// <summary>
    /// Texts that the CAD commands print in the command line and show in their menus.
    /// </summary>
    [ LocalizationEnum( "SR" ) ]
    public enum SR
    {
        /// <summary>
        /// A command that runs only in a project was called while no project is open.
        /// </summary>
        [ DefaultLocalizeValue( "Команда доступна только при открытом проекте." ) ]
        CW_PROJECT_NOT_OPEN_OUTSIDE,

        /// <summary>
        /// A command that runs only on a plan of the open project was called elsewhere.
        /// </summary>
        [ DefaultLocalizeValue( "Команда доступна только на плане открытого проекта." ) ]
        CW_PROJECT_NOT_OPEN,

        /// <summary>
        /// Context menu item that adds an attribute to the picked objects.
        /// </summary>
        [ DefaultLocalizeValue( "Добавить атрибут" ) ]
        CW_ADD_ATTRIBUTE,

        /// <summary>
        /// Context menu item that draws the schema of the picked opening kits on the plan.
        /// </summary>
        [ DefaultLocalizeValue( "Схема проема на плане" ) ]
        CW_OPENING_SCHEMA_ON_PLAN,
    }
}
