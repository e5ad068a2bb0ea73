/*
 * Builds quad menu contents from commands grouped by the description that their group attribute
 * maps to. The constructor first registers the descriptions, keyed by attribute type. It then
 * sorts the commands and caches them by group Id, and that grouping needs the description map.
 * GetCommands with ids stores those ids, and both GetObjects and every later command invocation
 * read them. On BricsCad, Initialize registers each cached command as a CAD command whose action
 * checks support again before invoking.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Net;
using Prisarix.ModuleBase;
using static Prisarix.OS;
using Prisarix.Utils;

namespace Prisarix.Acad.Quad_commands
{
	[Component]
	internal sealed class QuadMenuProvider : CwComponent, IQuadMenuProvider
	{
		/// <summary>
		/// Group name shared by every CAD command registered in RegisterCommands.
		/// </summary>
		private const string CommandsGroupName = "CW_QUAD_MENU_CMDS";

		private readonly IGlobVarsService _globVarsService;
		private readonly ICadCommandRegister _cadCommandRegister;
		private readonly IReadOnlyCollection<ICadCommandSupportChecker> _supportCheckers;
		private readonly IAcadNetFactory _acadNetFactory;
		private readonly Dictionary<Type, IQuadGroupDescription> _quadGroupDescriptions;
		/// <summary>
		/// Maps a group Id to its commands in sorter order; a group with no commands has no key, so
		/// looking it up throws KeyNotFoundException.
		/// </summary>
		private readonly Dictionary<string, List<IQuadMenuCommand>> _commands = new();
		/// <summary>
		/// Ids from the latest GetCommands(groupName, globalIds) call; null until then, and read
		/// with the null-forgiving operator in GetObjects.
		/// </summary>
		private GlobalId[]? _globalIds;

		public QuadMenuProvider(IGlobVarsService globVarsService, ICadCommandRegister cadCommandRegister,
			IReadOnlyCollection<ICadCommandSupportChecker> supportCheckers,
			IReadOnlyCollection<IQuadGroupDescription> quadGroupDescriptions, IAcadNetFactory acadNetFactory,
			IQuadMenuSorter menuSorter, ICollection<IQuadMenuCommand> commands)
		{
			Guard.ThrowIf.Argument.IsNull(globVarsService, nameof(globVarsService));
			Guard.ThrowIf.Argument.IsNull(cadCommandRegister, nameof(cadCommandRegister));
			Guard.ThrowIf.Argument.IsNull(supportCheckers, nameof(supportCheckers));
			Guard.ThrowIf.Argument.IsNull(quadGroupDescriptions, nameof(quadGroupDescriptions));
			Guard.ThrowIf.Argument.IsNull(acadNetFactory, nameof(acadNetFactory));
			Guard.ThrowIf.Argument.IsNull(menuSorter, nameof(menuSorter));
			Guard.ThrowIf.Argument.IsNull(commands, nameof(commands));

			_globVarsService = globVarsService;
			_cadCommandRegister = cadCommandRegister;
			_supportCheckers = supportCheckers;
			_acadNetFactory = acadNetFactory;

			_quadGroupDescriptions = new Dictionary<Type, IQuadGroupDescription>(quadGroupDescriptions.Count);
			// Must run before CreateCommandsCache, because CommandSelector looks descriptions up
			// by attribute type.
			RegisterDescriptions(quadGroupDescriptions);

			var sortedCommands = menuSorter.Sort(commands).AsReadOnly();
			CreateCommandsCache(sortedCommands);
		}

		public override void Initialize()
		{
			if (CwPlatform.CadPlatform == CadPlatform.BricsCad)
			{
				RegisterCommands();
			}
		}

		public QuadMenuGroupDto[] GetGroups()
		{
			return _quadGroupDescriptions.Values
				.Select(gr => new QuadMenuGroupDto(gr.Id, gr.Text)).ToArray();
		}

		public QuadMenuItemDto[] GetCommands(string groupName, GlobalId[] globalIds)
		{
			// Copied, so later changes to the caller's array do not alter the objects seen by
			// commands invoked from the menu.
			_globalIds = globalIds.ToArray();
			ReadOnlyCollection<IAcadObject> acadObjects = GetObjects();

			// Returning here skips the group lookup, so an unknown group name yields an empty
			// array when no objects open.
			if (!acadObjects.Any())
			{
				return Array.Empty<QuadMenuItemDto>();
			}

			QuadMenuItemDto[] dtos = _commands[groupName].Where(c => Support(c, acadObjects)).Select(CreateDto)
				.ToArray();

			return dtos;
		}

		/// <summary>
		/// Returns every command of the group without opening objects or running support checks.
		/// </summary>
		public QuadMenuItemDto[] GetCommands(string groupName)
		{
			return _commands[groupName].Select(CreateDto).ToArray();
		}

		private void CreateCommandsCache(IEnumerable<IQuadMenuCommand> commands)
		{
			// GroupBy keeps the sorter's order inside each group.
			foreach (var group in commands.GroupBy(CommandSelector))
			{
				_commands[group.Key] = group.ToList();
			}
		}

		private string CommandSelector(IQuadMenuCommand command)
		{
			Type type = command.GetType();
			// Only an attribute declared directly on the command class counts, because inherit is
			// false; a class without one fails the Guard check.
			QuadMenuGroupAttribute? attribute = type.GetCustomAttribute<QuadMenuGroupAttribute>(false);
			Guard.ThrowIf.Variable.IsNull(attribute, nameof(attribute));

			// The attribute's runtime type is the key, so an attribute type with no registered
			// description throws KeyNotFoundException.
			return _quadGroupDescriptions[attribute.GetType()].Id;
		}

		private void RegisterCommands()
		{
			foreach (IQuadMenuCommand command in _commands.Values.SelectMany(c => c))
			{
				string commandName = command.Name;
				// The lambda captures the foreach variable, which is fresh on each iteration, so
				// each action invokes its own command.
				Action action = () => { InvokeCommand(command); };
				var registration =
					new CadCommandRegistration(CommandsGroupName, commandName, CadCommandTypeEnum.ClassicPropertyEditor,
						action);

				_cadCommandRegister.Register(registration);
			}
		}

		private void RegisterDescriptions(IEnumerable<IQuadGroupDescription> quadGroupDescriptions)
		{
			foreach (var desc in quadGroupDescriptions)
			{
				QuadGroupDescriptionAttribute? attribute = desc.GetType().GetCustomAttribute<QuadGroupDescriptionAttribute>(false);
				Guard.ThrowIf.Variable.IsNull(attribute, nameof(attribute));

				// Add throws ArgumentException if two descriptions name the same attribute type.
				_quadGroupDescriptions.Add(attribute.QuadGroupAttributeType, desc);
			}
		}

		private void InvokeCommand(IQuadMenuCommand command)
		{
			// Objects are reopened from the stored ids at invocation time, so they reflect the
			// latest GetCommands call.
			ReadOnlyCollection<IAcadObject> objects = GetObjects();

			if (Support(command, objects))
			{
				command.Invoke(objects);
			}
		}

		private bool Support(IQuadMenuCommand command, ReadOnlyCollection<IAcadObject> objects)
		{
			if (!objects.Any())
			{
				return false;
			}

			// Example: with two objects and SupportMultipleObjects false, the result is false
			// before any checker runs.
			if (objects.Count > 1 && !command.SupportMultipleObjects)
			{
				return false;
			}

			// Every checker must accept the command name; an empty checker collection passes.
			bool commonSupport = _supportCheckers.All(s => s.Support(command.Name));
			bool retVal = commonSupport && command.Support(objects);

			return retVal;
		}

		private QuadMenuItemDto CreateDto(IQuadMenuCommand quadMenuCommand)
		{
			// Example: for command name Foo this gives the combined menu path followed by
			// [Foo_16.png|Foo_32.png].
			string imgName = $"{MenuImagesPath}[{GetImageName(quadMenuCommand.Name, 16)}|{GetImageName(quadMenuCommand.Name, 32)}]";

			return new QuadMenuItemDto(quadMenuCommand.Name, quadMenuCommand.Label, string.Empty, imgName);
		}

		private static string GetImageName(string commandName, int size)
		{
			return $"{commandName}_{size}.png";
		}

		private ReadOnlyCollection<IAcadObject> GetObjects()
		{
			IAcadNet net = _acadNetFactory.NewNet();

			// Each call creates a new net; ids that open to null are dropped, so the result can be
			// shorter than _globalIds.
			return _globalIds!.Select(net.OpenObject).Where(o => o is not null).ToList().AsReadOnly();
		}

		private string MenuImagesPath => PathCombiner.Combine(_globVarsService.MenuPath, "cwquadmenu.resz");
	}
}
