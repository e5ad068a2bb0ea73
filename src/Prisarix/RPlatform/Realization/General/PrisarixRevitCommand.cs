/*
 * Base for Revit external commands that delegate to an inner ICommand. Execute opens a Transaction
 * named after the command's Text, runs the command with a fresh CommandData, commits and converts
 * the result for Revit. Exceptions go to IBugSender and become Result.Failed. Subclasses supply
 * Configuration and may override Execute.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Prisarix.Common.Guard;
using Prisarix.RBim.RPlatform.Application;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RPlatform.Realization.Extensions;
using System;
using System.Text;
namespace Prisarix.RPlatform.Realization.General
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public abstract class PrisarixRevitCommand : IExternalCommand, IPrisarixRevitCommand
    {
        public ICommand InnerCommand { get; }

        protected IRevitServices RevitServices { get; }

        protected PrisarixRevitCommand(ICommand innerCommand,IRevitServices revitServices)
        {
            ThrowIf.Argument.IsNull(innerCommand, nameof(innerCommand));
            ThrowIf.Argument.IsNull(revitServices, nameof(revitServices));
            this.InnerCommand = innerCommand;
            this.RevitServices = revitServices;
        }

        public virtual Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                // A null Text becomes an empty transaction name. If the inner command throws,
                // Commit is skipped and the transaction is disposed while still started, which
                // rolls it back.
                using(Transaction trans = new Transaction(commandData.Document(),this.InnerCommand.Text??""))
                {
                    trans.Start();
                    CommandResult result = this.InnerCommand.Invoke(new CommandData(commandData, this.RevitServices));
                    // Commit runs whatever CommandResult came back, so that value only affects
                    // what Revit is told.
                    trans.Commit();
                    return ResultConverter.Convert(result);
                }
                
            }
            catch (Exception e)
            {
                this.RevitServices.GetService<IBugSender>().SendBug(e, false);
                return Result.Failed;
            }
        }

        public abstract CommandConfiguration Configuration { get; }
    }
}
