namespace Prisarix.AutoTest
{
    /// <summary>
    /// Результаты автотеста.
    /// </summary>
    public enum ProjectTestResults
    {
        /// <summary>
        /// Может быть результат, когда тестирование не закончено/завершилось преждевременно.
        /// </summary>
        Unknown,

        /// <summary>
        /// Резалты и эталон совпадают.
        /// </summary>
        Equal,

        /// <summary>
        /// Зарезервирован под будущее.
        /// </summary>
        Similar,

        /// <summary>
        /// Резалты и эталон отличаются.
        /// </summary>
        Different,

        /// <summary>
        /// При сравнении или еще чего возникло исключение.
        /// </summary>
        Exception
    }
}
