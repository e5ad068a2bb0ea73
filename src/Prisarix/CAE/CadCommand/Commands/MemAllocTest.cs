/*
 * A UI-type CAD command that asks the injected memory allocator to run its memory warning test. It
 * keeps no state besides that allocator.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Net;
using Prisarix.Utils;

namespace Prisarix.CAE.CadCommand.Commands;

[CadCommand]
public sealed class MemAllocTest : ICadCommand
{
    private readonly ICwMemAllocator _cwMemAllocator;

    public MemAllocTest(ICwMemAllocator cwMemAllocator) => _cwMemAllocator = cwMemAllocator;

    public string Group => "CWP_TOOLBAR_CMDS";

    public string Name => "CW_ALLOC_MEM_TEST";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadNetUi;

    public void Invoke() => _cwMemAllocator.TestMemoryWarning();
}
