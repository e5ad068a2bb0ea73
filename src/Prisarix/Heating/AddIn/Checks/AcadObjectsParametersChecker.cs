/*
 * Builds check-error records for drawing objects that have no database link. The check and its
 * list of CheckerInfo entries go unchanged to ParametersChecker, and this class only decides how
 * an error for one node is reported.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using System.Collections.Generic;

namespace Prisarix.Heating.AddIn.Checks
{
    /// <summary>
    /// Реализация проверки параметров конкретного Acad-объекта (без связи с БД)
    /// </summary>
    /// <typeparam name="T">Анализируемый тип</typeparam>
    public sealed class AcadObjectsParametersChecker<T> : ParametersChecker<T> where T : IAcadObject
    {
        #region === AcadObjectsParametersChecker(check, checkers) ==============
        public AcadObjectsParametersChecker(CaeBaseCheck check, IEnumerable<CheckerInfo<T>> checkers) : base(check, checkers) { }
        #endregion
        #region === CreateErrorObj(error, node) =================================
        protected override CaeCheckErrorObj CreateErrorObj(string error, T node)
        {
            // The error text is a format template: its {0} placeholder receives the node's
            // TitleName. The node itself is then attached, so the error refers back to the drawing
            // object.
            var checkError = new CaeCheckErrorObj(string.Format(error, node.TitleName));
            checkError.AddErrorObj(node);
            return checkError;
        }
        #endregion
    }
}
