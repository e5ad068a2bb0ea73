using System;
using Autodesk.Revit.UI;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
    /// <summary>
    /// Turns a platform command's result into the result the host expects from an external command.
    /// </summary>
    internal static class ResultConverter
    {
        public static Result Convert(CommandResult result)
        {
            switch (result)
            {
                case CommandResult.Succeeded:
                    return Result.Succeeded;
                case CommandResult.Canceled:
                    return Result.Cancelled;
                case CommandResult.Failed:
                    return Result.Failed;
                default:
                    throw new ArgumentOutOfRangeException(nameof(result), result, null);
            }
        }
    }
}
