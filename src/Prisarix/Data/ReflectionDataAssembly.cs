using System.ComponentModel;
using System.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Data
{
    /// <summary>
    /// Сборка данных реализующаяся через систему рефлексии.
    /// </summary>
    internal class ReflectionDataAssembly : DataAssembly, IObjectProvider<Assembly>
    {
        #region Свойства
        /// <summary>
        /// Объект.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public Assembly Object { get; set; }

        /// <summary>
        /// Строка-идентификатор сборки.
        /// </summary>
        public override string AssemblyName
        {
            get
            {
                // Requires Object to be set; an unassigned assembly throws here.
                return Object.FullName;
            }
        }

        /// <summary>
        /// Gets the assembly.
        /// </summary>
        /// <value>The assembly.</value>
        public override Assembly Assembly
        {
            get
            {
                return Object;
            }
        }
        #endregion
    }
}
