/*
 * A modal test command, GEN_EXCEPT, that throws an exception and catches it at once, so the
 * exception logger receives a real exception.
 */
using System;
using Prisarix.Acad.CadCommand;
using Prisarix.Studio.Utils;

namespace Prisarix.SCS.AddIn.CadCommand
{
    [CadCommand]
    public sealed class GenerateException : ICadCommand
    {
        public string Group => "CWP_TEST_CMDS";

        public string Name => "GEN_EXCEPT";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

        public void Invoke()
        {
            try
            {
                // Throwing, rather than only constructing, fills in the stack trace that the
                // logger is given.
                throw new Exception("Exception");
                
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }
        }
    }
}
