/*
 * Builds check-error records for devices that carry a database identity. The check and its
 * CheckerInfo list go unchanged to ParametersChecker, and this class only supplies how an error
 * for one node is described.
 */
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.Db.DbDevice;
using System.Collections.Generic;

namespace Prisarix.Heating.AddIn.Checks
{
    /// <summary>
    /// Реализация проверки параметров конкретного Db-объекта (с возможной связью с БД)
    /// </summary>
    /// <typeparam name="T">Анализируемый тип</typeparam>
    public sealed class DbParametersChecker<T> : ParametersChecker<T> where T : DbAcadDevice
    {
        #region === DbParametersChecker( checker, checkers ) =====================

        public DbParametersChecker(CaeBaseCheck check, IEnumerable<CheckerInfo<T>> checkers) : base(check, checkers) { }
        #endregion
        #region === CreateErrorObj( error, node ) ===============================

        protected override CaeCheckErrorObj CreateErrorObj(string error, T node)
        {
            // The {0} placeholder in the template receives ShortName. No drawing object is
            // attached; the error instead carries the device's DbId and its runtime type, so it
            // points to a database record of that type.
            var checkError = new CaeCheckErrorObj(string.Format(error, node.ShortName))
            {
                DataBaseErrorObjectId = node.DbId,
                DataObjType = node.GetType()
            };

            return checkError;
        }
        #endregion
    }
}
