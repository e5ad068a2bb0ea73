/*
 * Checks that commands listed in a configuration file one folder above the current directory are
 * registered, and that their modality matches the registered type. The main loop scans for command
 * section headers and hands the shared reader to CheckCommand. CheckCommand reads the type line
 * and then reads ahead to the name line, so scanning resumes after it. The counters are fields
 * reset at the start of each run and asserted at the end.
 */
using System;
using System.IO;
using System.Linq;
using Prisarix.Acad.CadCommand;
using static Prisarix.OS;
using Prisarix.Platform.AutoTest;
using Prisarix.Studio.AutoTest;
using Prisarix.Utils;

namespace Prisarix.Acad.Module.Tests
{
    /// <summary> Тесты команд Welteren CAD </summary>
    [CwTestClass]
    public sealed class TestEvviVelCommands
    {
        private const string FileName = "nApp.cfg";
        private int _commandsChecked;
        private int _commandsErrors;
        private readonly ICadCommandRegister _cadCommandRegister;

        /// <summary> Конструктор тестов команд Welteren Cad </summary>
        public TestEvviVelCommands(ICadCommandRegister commandRegister)
        {
            Guard.ThrowIf.Argument.IsNull(commandRegister, nameof(commandRegister));
            _cadCommandRegister = commandRegister;
        }

        /// <summary> Проверка команд, описанных в файле nApp.cfg </summary>
        [CwTest]
        public void CheckCommands()
        {
            // ".." makes this the parent of the process working directory.
            var nappPath = PathCombiner.Combine(Environment.CurrentDirectory, "..", FileName);
            if (!File.Exists(nappPath))
            {
                // A missing file only logs a message and returns, so no assertion runs and the
                // test does not fail.
                Assert.Message(new TestMessage("File " + nappPath + " not found", TestMessageType.None));
                return;
            }
            _commandsChecked = 0;
            _commandsErrors = 0;
            using (var reader = new StreamReader(nappPath))
            {
                while (!reader.EndOfStream)
                {
                    var line = reader.ReadLine();
                    // The header is matched case-insensitively through ToLower, and only lines
                    // starting with the commands section path trigger a check.
                    if (!string.IsNullOrEmpty(line) && line.ToLower().StartsWith(@"[\configman\commands\"))
                        CheckCommand(reader);
                }
                Assert.Message(new TestMessage($"{_commandsChecked} commands checked", TestMessageType.None));
                if (_commandsErrors > 0)
                    Assert.Message(new TestMessage($"{_commandsErrors} errors", TestMessageType.None));
                Assert.True(_commandsErrors == 0);
            }

        }

        void CheckCommand(StreamReader reader)
        {
            if (reader.EndOfStream) return;
            // The line right after the header is expected to hold the cmdtype parameter; an empty
            // line skips the command.
            var typeLine = reader.ReadLine();
            if (string.IsNullOrEmpty(typeLine)) return;
            var commandType = GetCommandType(typeLine, out bool isModal); //Тип команды (Рабочая, локальная и т.д.)
            // If no name line follows, the name is an empty string, and it is reported as
            // unregistered unless a command has an empty name.
            var commandName = GetCommandName(reader); //Название команды
            var registetedCommands = _cadCommandRegister.Commands;
            var findCommand = registetedCommands.FirstOrDefault(c => c.Name == commandName); //Поиск команды среди реестра
            if (findCommand == null)
            {
                Assert.Message(new TestMessage($"Command {commandName} not register!", TestMessageType.Error));
                _commandsErrors++;
                return;
            }
            var registeredCommandType = findCommand.Type; //Тип команды в реестре
            // Session types must be modal (cmdtype i1) and Model types must not be: i1 with a
            // Model command fails. Any other registered type always fails.
            var expRes = (registeredCommandType == CadCommandTypeEnum.Session || registeredCommandType == CadCommandTypeEnum.SessionMarked) && isModal; //Ожидаемый результат
            var expressionResult = expRes || (registeredCommandType == CadCommandTypeEnum.Model || registeredCommandType == CadCommandTypeEnum.ModelMarked) && !isModal;
            if (!expressionResult)
            {
                Assert.Message(new TestMessage($"{commandName} ({commandType} for {(registeredCommandType == CadCommandTypeEnum.Session || registeredCommandType == CadCommandTypeEnum.SessionMarked ? "modal" : "session")} command)", TestMessageType.Error));
                _commandsErrors++;
            }
            else
                Assert.Message(new TestMessage($"{commandName} is OK", TestMessageType.Info));
            // Unregistered commands return earlier and are counted only as errors, not as checked.
            _commandsChecked++;
        }

        private string GetCommandType(string paramStr, out bool isModal)
        {
            var startInd = paramStr.ToLower().IndexOf("|cmdtype=", StringComparison.Ordinal);
            // Exactly two characters after the key are taken: "…|CmdType=i1|…" gives "i1". The key
            // is found in the lowered string, but the characters are cut from the original.
            var commandType = paramStr.Substring(startInd + "|cmdtype=".Length, 2);
            isModal = commandType == "i1";
            return commandType;
        }

        private static string GetCommandName(StreamReader reader)
        {
            while (!reader.EndOfStream)
            {
                var line = reader.ReadLine();
                if (string.IsNullOrEmpty(line)) continue;
                if (line.ToLower().StartsWith("intername=s"))
                {
                    // The text after the prefix keeps its original case, and trailing spaces are
                    // trimmed: "InterName=sFOO  " gives "FOO".
                    return line.Substring("intername=s".Length, line.Length - "intername=s".Length).TrimEnd();
                }
            }
            return string.Empty;
        }
    }
}
