/*
 * Runs the inner command like PrisarixRevitCommand, but without opening a Transaction around it.
 * Any model change must therefore happen inside transactions the inner command starts itself.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Application;
using Prisarix.RPlatform.Realization.Extensions;
using System;
using System.Text;

namespace Prisarix.RPlatform.Realization.General
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public abstract class PrisarixManualTransactionRevitCommand : PrisarixRevitCommand
    {
        protected PrisarixManualTransactionRevitCommand(ICommand innerCommand, IRevitServices revitServices) : base(innerCommand, revitServices)
        {

        }

        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Exceptions from building CommandData or from the inner command are sent to
            // IBugSender and turn into Result.Failed. The message and elements parameters are not
            // used.
            try
            {
                return ResultConverter.Convert(this.InnerCommand.Invoke(new CommandData(commandData,this.RevitServices)));
            }
            catch (Exception e)
            {
                this.RevitServices.GetService<IBugSender>().SendBug(e, false);
                return Result.Failed;
            }
        }
    }
}
