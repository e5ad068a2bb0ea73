using Prisarix.Extensions;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils.TaskRunner;
using static Prisarix.OS;
using System.Collections.Generic;
using System.Threading;
using Prisarix;

namespace Prisarix.Graphic.Services
{
    /// <summary>
    /// Класс для получения графической модели <see cref="IGraphicView"/> из файлов формата .ifc во внешней программе
    /// </summary>
    public sealed class IfcGeometryExternalProcess : TaskRunnerInExternProcess
    {
        private readonly string _fileName;
        private const string PipeName = "IfcGeometryImportPipe";
        
        private IGraphicView _graphicView;
        
        private static string AppName()
        {
            var dir = typeof(IfcGeometryExternalProcess).Assembly.GetDirectory();
            // The helper executable is expected next to this assembly.
            return PathCombiner.Combine(dir, "IfcSpaceImportTool.exe");
        }

        public IfcGeometryExternalProcess(string fileName)
                : base(AppName(), PipeName)
        {
            // The file is not opened here; it is only passed as an argument to the helper process.
            _fileName = fileName;            
        }

        /// <summary>
        /// Загруженная модель. Полоучается после выполнения метода <see cref="GetGeometryModel(CancellationToken)"/> 
        /// </summary>
        public IGraphicView GraphicView => _graphicView ?? new EntityGraphics.GraphicView(new List<EntityGraphics.IShellEntity>());

        /// <summary>
        /// Вызов синхронного выполнения задачи в отдельном процессе.
        /// Задача получения модели.
        /// </summary>
        /// <param name="cancellationToken">Токен отмены</param>
        public void GetGeometryModel(CancellationToken cancellationToken)
        {
            // The file name is quoted so paths with spaces reach the helper as one argument. The task
            // name is the helper process's own (its task class is not part of this library).
            var arguments = $"-f \"{_fileName}\" -p {PipeName} -c ExtractModelGeometry";
            var result = RunTask(arguments, cancellationToken);
            // A result that is not a view transfer object, including a cancelled run, leaves the
            // model empty.
            var dto = result as GraphicViewDataTransferObject;
            _graphicView = dto?.ToGraphicView();
        }
    }
}
