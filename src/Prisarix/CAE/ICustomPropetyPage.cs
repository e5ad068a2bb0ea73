namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс для вызова кастомного окна свойств
    /// </summary>
    public interface ICustomPropetyPage
    {
        /// <summary>
        /// Выполнить действия по закрытию диалога свойств объекта.
        /// true - формирует положительный результат. При наличии закрытия окна
        /// по кнопке OK.
        /// false - формирует сбая результат.При наличии закрытия окна по кнопке Cancel.
        /// </summary>
        bool DoAction();

        /// <summary>
        /// Признак того, что у объекта собственное окно свойств.
        /// </summary>
        bool IsOwnPropertyPage();

        /// <summary>
        /// Показать собственное окно свойств.
        /// </summary>
        void ShowProprtyPage();

        /// <summary>
        /// До показа диалога свойств выполняем свои действия по формированию диагольного окна.
        /// </summary>
        void BeforShowPropPage();

        /// <summary>
        /// После закрытия диалога свойств выполняем свои действия по формированию диагольного окна.
        /// </summary>
        void AfterShowPropPage();
    }
}
