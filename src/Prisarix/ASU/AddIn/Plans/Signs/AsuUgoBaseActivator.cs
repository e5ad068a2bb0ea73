using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.ModuleBase;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Plans.Signs;

/// <summary>
/// При активации добавляет файл библиотеки УГО подсистемы к списку файлов УГО.
/// </summary>
[Component]
public sealed class AsuUgoBaseActivator : CwComponent
{
    /// <summary>Имя файла библиотеки УГО.</summary>
    public const string FileName = "asu_ugo_base.dwg";

    private readonly IUgoBaseComponent _ugoBase;
    private readonly IGlobVarsService _globVars;

    public AsuUgoBaseActivator(IUgoBaseComponent ugoBase, IGlobVarsService globVars)
    {
        Guard.ThrowIf.Argument.IsNull(ugoBase);
        Guard.ThrowIf.Argument.IsNull(globVars);
        _ugoBase = ugoBase;
        _globVars = globVars;
    }

    /// <summary>
    /// Each activation adds the file again; the path is the symbol root folder joined with
    /// FileName.
    /// </summary>
    public override void Activate()
    {
        _ugoBase.AddUgoFile(OS.PathCombiner.Combine(_globVars.UgoRootPath, FileName));
    }
}
