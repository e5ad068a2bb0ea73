/*
 * Writes the outcome of a check tree to a table file, one record per leaf check. GetSubChecks
 * flattens the tree depth-first down to checks that have no children. Each leaf becomes a
 * CheckResultRecord whose Text, Success and TestMessage properties are marked as columns.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Studio.AutoTest;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.CAE.ChecksLib;

/// <summary>
/// Сериализация результата проверок
/// </summary>
[Component]
public sealed class ChecksResultSerializer: IChecksResultSerializer
{
    /// <summary>
    /// Сериализовать результата работы проверок
    /// </summary>
    public void SerializeChecksToFile(string resultFilePath, IReadOnlyList<CaeBaseCheck> checks)
    {
        TableFile.Save(GetSubChecks(checks).Select(check => new CheckResultRecord(check)), resultFilePath);
    }

    private IReadOnlyList<CaeBaseCheck> GetSubChecks(IReadOnlyCollection<CaeBaseCheck> checks)
    {
        return checks.SelectMany(GetSubChecks).ToList();
    }

    private IReadOnlyList<CaeBaseCheck> GetSubChecks(CaeBaseCheck check)
    {
        // A check without children is its own result; otherwise only its leaf descendants are
        // kept, so a root with leaf X and child Y holding leaf Z yields X and Z but neither the
        // root nor Y. Children that are not CaeBaseCheck are dropped.
        if (check.Children.Count == 0)
        {
            return new List<CaeBaseCheck> { check };
        }

        return check.Children.OfType<CaeBaseCheck>().SelectMany(GetSubChecks).ToList();
    }


    /// <summary>
    /// Сериализуемый класс
    /// </summary>
    [TableFileTypeName("UnitTestResultRecord")]
    private sealed class CheckResultRecord
    {
        private CaeBaseCheck Check { get;  }

        public CheckResultRecord(CaeBaseCheck check)
        {
            Check = check;
        }

        /// <summary>
        /// Название проверки
        /// </summary>
        [AutoTestColumn]
        public string Text => Check.Text;

        /// <summary>
        /// Проверка пройдет ли проверка(И проверки выше) без ошибок
        /// </summary>
        [AutoTestColumn]
        public bool Success
        {
            get
            {
                // Success depends only on this check's own ErrorCount.
                if (Check.ErrorCount == 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Ошибки проехождения проверки
        /// </summary>
        [AutoTestColumn]
        public string TestMessage
        {
            get
            {
                // Messages are joined with line feeds, so A and B give A\nB. With no errors the
                // result stays null, and a separator is added only once some non-empty text has
                // built up.
                string result = null;
                foreach (var error in Check.ErrorList)
                {
                    if (!string.IsNullOrEmpty(result))
                    {
                        result += "\n";
                    }

                    result += error.ErrorMsg;
                }

                return result;
            }
        }
    }
}
