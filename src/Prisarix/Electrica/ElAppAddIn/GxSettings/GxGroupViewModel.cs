/*
 * Wraps one GxlGroup for display in the group combo box, exposing its category, a one-line summary
 * text and a validity image.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Prisarix.CAE;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Gx;
using Prisarix.ObjectLib.SP130.Enums;
using Prisarix.Reflection;
using Prisarix.SP130;
using System.Text;

namespace Prisarix.Electrica.ElAppAddIn.GxSettings;

/// <summary>
/// View model для элемента выбора ГЖ
/// </summary>
public class GxGroupViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// Выбранная ГЖ
    /// </summary>
    [SubProperty]
    public GxlGroup Group { get; set; } = null!;

    /// <inheritdoc />
    public GxGroupViewModel(GxlGroup group)
    {
        Group = group;
    }

    /// <summary>
    /// Категория ГЖ
    /// </summary>
    public ElObjCategory GxCategory => Group.GxCategory;

    /// <summary>
    /// Текст, отображаемый при выборе ГЖ
    /// </summary>
    public string Text
    {
        // Starts with the group name and appends optional parts: the table name when TableId is
        // not None, " Cos=" with CosPhi when UseCos is set, and " Kc=" with Kc only when UseKc is
        // set and UserKcType is UseValue. For example, a group "L1" with UseCos and CosPhi 0.9,
        // and no table or Kc, gives "L1 Cos=" followed by the invariant string of 0.9. Trim
        // removes the leading space left when Name is empty.
        get
        {
            var sb = new StringBuilder();
            sb.Append(Group.Name);

            if (Group.TableId != SpTableEnum.None)
                sb.AppendFormat(" {0}", Group.TableName);

            if (Group.UseCos)
                sb.AppendFormat(" Cos={0}", Group.CosPhi.ToInvariantString());

            if (Group is { UseKc: true, UserKcType: SpTableMethod.UseValue })
                sb.AppendFormat(" Kc={0}", Group.Kc.ToInvariantString());

            return sb.ToString().Trim();
        }
    }

    /// <summary>
    /// Картинка ГЖ
    /// </summary>
    public Enum Image => Group.IsValid ? Prisarix.Data.Images.Ok : Prisarix.CAE.Images.UnknowGx;

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>Вызывает PropertyChanged</summary>
    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
