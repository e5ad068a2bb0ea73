/*
 * An add-in contributes toolbars, menus and tabs, and has a hook for when the Et form is shown.
 */
namespace Prisarix.Et;

using System.Collections.Generic;

public interface IEtApplicationAddIn
{
   List<IEtToolbar> Toolbars
   {
      get;
   }

   List<IEtMainMenuItem> Menus
   {
      get;
   }

   List<IEtTab> Tabs
   {
      get;
   }

   void OnShowEtForm();
}
