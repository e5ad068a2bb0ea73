using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.NativeComponent {
    /// <summary>Интерфейс управления атрибутивными объектами на схеме</summary>
    [NativeComponent]
    public interface IWoAttributeManager : IWlAppModuleComponent {
        /// <summary>
        /// Поставить примечание к объекту.
        /// </summary>
        /// <param name="objId">Идентификатор объекта, для которого необходимо создать примечание.</param>
        /// <param name="shift">Единица сдвига примечания.</param>
        ErrCode AddNote(WiseObjectType woType, GlobalId objId, double shift);

        /// <summary>
        /// Поставить атрибут к объекту.
        /// </summary>
        /// <param name="objId">Идентификатор объекта, для которого необходимо создать атриибут.</param>
        /// <param name="shift">Единица сдвига атрибута.</param>
        ErrCode AddAttribute(WiseObjectType woType, GlobalId objId, double shift);

        /// <summary>
        /// Поставить текстовое примечание к объекту.
        /// </summary>
        /// <param name="objId">Идентификатор объекта, для которого необходимо создать текстовое примечание.</param>
        /// <param name="shift">Единица сдвига примечания.</param>
        ErrCode AddTextNote(WiseObjectType woType, int arrowType, GlobalId objId, double shift);

        /// <summary>
        /// Отредактировать, например, добавить себе на схему введенный пользователем текст для объекта схемы
        /// </summary>
        /// <param name="objId">Идентификатор объекта</param>
        ErrCode EditTextAttribute(GlobalId objId);

        /// <summary>
        /// Выбрать точку вывода
        /// </summary>
        /// <param name="shift">единица сдвига</param>
        /// <param name="useCurrentData">использовать ли данные из команды</param>
        /// <param name="attributeBehavior">создавать ли ссылку на родительский объект</param>
        GlobalId CreateAttributeWrapper(double shift, bool useCurrentData, bool attributeBehavior);

        /// <summary>
        /// Вывести атрибут на экран.
        /// </summary>
        ErrCode DrawAttribute(GlobalId attrObjId);

        /// <summary>
        /// Установить порядок на экране.
        /// </summary>
        ErrCode SetNoteZ(GlobalId objId, GlobalId attrObjId);

        /// <summary>
        /// Links an existing attribute object attrObjId to the diagram object objId; argument order
        /// is attribute first, target second, unlike MakeTextNoteAndElemetLink.
        /// </summary>
        ErrCode MakeAttributeAndElementLink(WiseObjectType woType, GlobalId attrObjId, GlobalId objId);

        /// <summary>
        /// Draws the note noteObjId for objId; the object id comes first here, the reverse of
        /// MakeAttributeAndElementLink.
        /// </summary>
        ErrCode DrawTextNote(GlobalId objId, GlobalId noteObjId);

        /// <summary>
        /// Links the note noteObjId to the element objId; objId precedes noteObjId, so swapping the
        /// two GlobalId arguments still compiles but links the wrong way round.
        /// </summary>
        ErrCode MakeTextNoteAndElemetLink(WiseObjectType woType, GlobalId objId, GlobalId noteObjId);

        /// <summary>
        /// Установить режим порядка примечаний.
        /// Примечания выводятся на поверхность, или под объект.
        /// </summary>
        /// <param name="mode">1 - поверх, 2 - под</param>
        ErrCode SetNoteObjectZ(int mode);

        /// <summary>
        /// Returns the mode last set through SetNoteObjectZ, where 1 means notes drawn on top and 2
        /// means under the object.
        /// </summary>
        int GetNoteObjectZ();

        /// <summary>
        /// Получить примечания, привязанные к объекту.
        /// </summary>
        ErrCode GetObjectNotes(GlobalId objId, [MarshalAsPrisarixArray(NativeArrayType.Struct, "CwCenterCore.dll", "CreateGlobalIdArray", "DeleteGlobalIdArray")] out GlobalId[] objIds);


        /// <summary>
        /// Добавить к объекту примечание или атрибут по заданному типу.
        /// </summary>
        /// <param name="noteType">тип: 0 - примечание, 1 - атрибут</param>
        /// <param name="noteDataType">тип примечания</param>
        /// <param name="arrowLineType">тип концаевки примечания</param>
        /// <param name="noteData">входящие параметры</param>
        /// <param name="shift">единица сдвига примечания</param>
        GlobalId AddNoteToObject(GlobalId objId, int noteType, [MarshalAsPrisarixString(NativeStringType.String), Ref] string noteDataType, int arrowLineType, [MarshalAsPrisarixArray(NativeArrayType.String, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray"), Ref]string[] noteData, double shift);

        /// <summary>
        /// Добавить к объекту примечание или атрибут по заданному типу.
        /// </summary>
        /// <param name="noteType">тип: 0 - примечание, 1 - атрибут</param>
        /// <param name="noteDataType">тип примечания</param>
        /// <param name="arrowLineType">тип концаевки примечания</param>
        /// <param name="noteData">входящие параметры</param>
        /// <param name="pos">позиция (3d)</param>
        /// <param name="shift">единица сдвига примечания</param>
        GlobalId AddNoteToObject(GlobalId objId, int noteType, [MarshalAsPrisarixString(NativeStringType.String), Ref]string noteDataType, int arrowLineType, [MarshalAsPrisarixArray(NativeArrayType.String, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray"), Ref]string[] noteData, [Ref]Point3d pos, double shift);

        /// <summary>
        /// Получить тип примечания.
        /// </summary>
        ErrCode GetNoteDataType(GlobalId noteId, [MarshalAsPrisarixString(NativeStringType.String)] out string name, out int noteDataType);

        /// <summary>
        /// Получить координаты примечания.
        /// </summary>
        /// <param name="noteId">Id примечания.</param>
        /// <param name="cor1">Координата с меньшими х и у.</param>
        /// <param name="cor2">Координата с большими х и у.</param>
        ErrCode GetNoteDataRect(GlobalId noteId, out Point3d cor1, out Point3d cor2);


        /// <summary>
        /// Обновить примечание.
        /// </summary>
        ErrCode RefreshText(GlobalId noteId, int noteType, [MarshalAsPrisarixArray(NativeArrayType.String, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray"), Ref]string[] noteData);

        /// <summary>
        /// Добавить текст или атрибут.
        /// </summary>
        /// <param name="noteType">тип примечания (0 - текст, 1 - атрибут)</param>
        /// <param name="noteDataType">тип данных</param>
        /// <param name="arrowLineType">тип выноски</param>
        /// <param name="noteData">текст</param>
        /// <param name="isAttribute">атрибут ли</param>
        /// <param name="noteShift">сдиг</param>
        ErrCode AddNote(int noteType, [MarshalAsPrisarixString(NativeStringType.String), Ref]string noteDataType, int arrowLineType, [MarshalAsPrisarixArray(NativeArrayType.String, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray"), Ref]string[] noteData, bool isAttribute, double noteShift);

        /// <summary>
        /// Добавить текст или атрибут.
        /// </summary>
        /// <param name="noteType">тип примечания (0 - текст, 1 - атрибут)</param>
        /// <param name="noteDataType">тип данных</param>
        /// <param name="arrowLineType">тип выноски</param>
        /// <param name="noteData">текст</param>
        /// <param name="isAttribute">атрибут ли</param>
        /// <param name="isLeft">слева ли</param>
        /// <param name="pos">позиция (3d)</param>
        /// <param name="line">направление (3d)</param>
        /// <param name="noteShift">сдиг</param>
        ErrCode AddNote(int noteType, [MarshalAsPrisarixString(NativeStringType.String), Ref]string noteDataType, int arrowLineType, [MarshalAsPrisarixArray(NativeArrayType.String, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray"), Ref]string[] noteData, bool isAttribute, bool isLeft, [Ref]Point3d pos, [Ref]Point3d line, double noteShift);

        /// <summary>
        /// Установить текущий стиль текста.
        /// </summary>
        /// <param name="textStyle">имя стиля текста</param>
        /// <param name="textSize">размер текста</param>
        ErrCode SetCurrentTextStyle([MarshalAsPrisarixString(NativeStringType.String), Ref]string textStyle, double textSize);
    }
}
