/*
 * Adapts an IAiFiderNamePropertySelector to the ISelectObjectEditorSelector contract: the selector
 * is injected once through the constructor, and each Select call forwards to SelectAiFiderNamePrp
 * and returns that result unchanged as an object.
 */
using Prisarix.Kit.Editors;
using Prisarix.ObjectLib.ESN.Equipment.Boards;
using Prisarix.SP130;

namespace Prisarix.Electrica
{
   using Utils;

   public class AiFiderNamePrpSelector: ISelectObjectEditorSelector
   {
      readonly IAiFiderNamePropertySelector _namePropertySelector;

      #region constructor
      /// <summary>Создает экземпляр класса</summary>
      /// <param name="namePropertySelector">Интерфейс выбора свойства имени фидеров щита ШАП</param>
      public AiFiderNamePrpSelector(IAiFiderNamePropertySelector namePropertySelector)
      {
         // A null selector is rejected here, so Select never has to check for one.
         Guard.ThrowIf.Argument.IsNull(namePropertySelector, "namePropertySelector");

         _namePropertySelector = namePropertySelector;
      }
      #endregion

      public object Select()
      {
         return _namePropertySelector.SelectAiFiderNamePrp();
      }
   }
}
