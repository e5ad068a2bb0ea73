/*
 * Pairs the assistant context with the project folder for one bridge session. It owns a disposable
 * holding the session's resources, which is released when the session is disposed.
 */
using System;
using Prisarix.ASU.Assistant;
using Prisarix.Scaffolding;
using Guard;
namespace Prisarix.ASU.AiBridge
{
    public sealed class BridgeSession : Disposable
    {
        private readonly IDisposable _resources;
        public BridgeSession(AssistantContext context, string projectFolder, IDisposable resources)
        {
            ThrowIf.Argument.IsNull(context);
            ThrowIf.Argument.IsNull(projectFolder);
            ThrowIf.Argument.IsNull(resources);
            Context = context;
            ProjectFolder = projectFolder;
            _resources = resources;
        }
        public AssistantContext Context { get; }
        public string ProjectFolder { get; }
        protected override void FreeManagedResources()
        {
            // Only the resources object is disposed here; the context is not.
            _resources.Dispose();
        }
    }
}
