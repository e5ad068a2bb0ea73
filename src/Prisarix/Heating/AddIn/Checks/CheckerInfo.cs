/*
 * Pairs a predicate over T with the error text tied to it. Both are set once in the constructor
 * and cannot be changed afterwards.
 */
using System;

namespace Prisarix.Heating.AddIn.Checks
{
    public sealed class CheckerInfo<T>
    {
        #region === CheckerInfo ( ... ) =========================================

        public CheckerInfo(string errorText, Predicate<T> checkMethod)
        {
            CheckMethod = checkMethod;
            ErrorText = errorText;
        }
        #endregion
        #region === CheckMethod =================================================
        public Predicate<T> CheckMethod { get; }
        #endregion
        #region === ErrorText ===================================================

        public string ErrorText { get; }
        #endregion

    }
}
