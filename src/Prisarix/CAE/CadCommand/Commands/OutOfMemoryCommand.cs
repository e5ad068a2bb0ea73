/*
 * A UI-type CAD command that allocates memory and keeps it reachable through a static list. Each
 * run therefore adds to what earlier runs hold.
 */
using System.Collections.Generic;
using Prisarix.Acad.CadCommand;

namespace Prisarix.CAE.CadCommand.Commands;

[CadCommand]
[InvokeOutsideProject]
public sealed class OutOfMemoryCommand : ICadCommand
{
    private static readonly List<List<byte[]>> _list = new();
    public string Group => "CWP_TOOLBAR_CMDS";

    public string Name => "CW_GET_MEMORY";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadNetUi;

    public void Invoke()
    {
        // 500 lists of 1024 arrays of 1024 bytes each come to 524,288,000 bytes, about 500 MiB per
        // invocation.
        for (var j = 0; j < 500; j++)
        {
            var l = new List<byte[]>();

            for (var i = 0; i < 1024; i++) l.Add(new byte[1024 * 1]);

            _list.Add(l);
        }
    }
}
