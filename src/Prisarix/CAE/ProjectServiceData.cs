/*
 * Plain mutable bag grouping a project service with its global path, file name and settings flag,
 * with no checks.
 */
namespace Prisarix.CAE
{
    internal sealed class ProjectServiceData
    {
        public IAppProjectService ProjectService { get; set; }
        public string GlobalPath { get; set; }
        public string FileName { get; set; }
        public bool OnlyGlobalSettings { get; set; }
    }
}
