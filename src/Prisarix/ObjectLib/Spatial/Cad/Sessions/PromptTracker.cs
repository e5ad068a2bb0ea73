/*
 * Keeps a flag for whether the CAD document is at its prompt. Enter and Leave set the flag
 * directly, and Ask refreshes it from the document's quiescent state.
 */
namespace Prisarix.ObjectLib.Spatial.Cad.Sessions;

using Prisarix.Acad.Interop.NativeComponent;

public sealed class PromptTracker
{
   private readonly ICwCadDocService _document;

   public PromptTracker( ICwCadDocService document )
   {
      Guard.ThrowIf.Argument.IsNull( document, nameof( document ) );

      _document = document;
   }

   public bool IsAtPrompt { get; private set; }

   public void Enter()
      => IsAtPrompt = true;

   public void Leave()
      => IsAtPrompt = false;

   /// <summary>
   /// Overwrites any value set earlier by Enter or Leave.
   /// </summary>
   public void Ask()
      => IsAtPrompt = _document.IsQuiescentState();
}
