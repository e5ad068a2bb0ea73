/*
 * A disposable document with a name, a number and pages. It makes pages by format and punch, then
 * updates and saves to a file; MakePageModalSpace's punch defaults to empty.
 */
using System;

namespace Prisarix.Acad;

public interface IRpDocument : IDisposable
{
    string Name { get; set; }
    int Number { get; set; }
    int PageCount { get; }

    IRpPage MakePage(string format, string punch);
    IRpPage MakePageModalSpace(string punch = "");
    IRpPage GetPage(int index);

    ErrCode Update();
    ErrCode Save(string fileName);
}
