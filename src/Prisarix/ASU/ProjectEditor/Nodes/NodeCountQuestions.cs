/*
 * Holds the two shared count questions, each pairing an add title with its count prompt.
 * NodeCommands passes them to AskInstanceCount for nodes and for devices.
 */
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell;

namespace Prisarix.ASU.ProjectEditor.Nodes;

/// <summary>
/// Вопросы о числе экземпляров при добавлении комплексов и устройств.
/// </summary>
public static class NodeCountQuestions
{
    public static InstanceCountQuestion Nodes { get; } = new(
        AsuProjectEditorLocalizationDictionary.ДобавитьКомплекс, AsuProjectEditorLocalizationDictionary.ЧислоКомплексов);

    public static InstanceCountQuestion Devices { get; } = new(
        AsuProjectEditorLocalizationDictionary.ДобавитьУстройство, AsuProjectEditorLocalizationDictionary.ЧислоУстройств);
}
