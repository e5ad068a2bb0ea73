using System;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

namespace Prisarix.ASU.ProjectEditor.Nodes
{
    /// <summary>Диалоги проекта, известные проектному редактору: выбор шаблона для нового узла.</summary>
    internal sealed class NodeDialogs(Func<System.Windows.Window> owner, IDataSource dataSource)
        : EditorDialogs(owner, dataSource),
          INodeDialogs
    {
        /// <summary>
        /// Passing null gives the picker no preselected template; a null result means nothing was
        /// chosen.
        /// </summary>
        public DbAsuNodeTemplate? PickTemplate() => PickRecord<DbAsuNodeTemplate>(null);
    }
}
