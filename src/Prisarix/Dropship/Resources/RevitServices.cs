/*
 * A service-locator singleton. Its private constructor creates one instance of each service and
 * shares the ApplicationInformation singleton. It feeds the user info, comment saving and Dropship
 * bug adapter into BugSender, then registers the results under their interface types. Callers
 * reach them through Instance.GetService<T>.
 */
using System;
using System.Collections.Generic;
using Prisarix.RBim.Feedback.Command;
using Prisarix.RBim.ProjectSettings;
using Prisarix.RBim.RPlatform.Application;
using Prisarix.RBim.SaveFeedbackComment;
using Prisarix.RBim.UserInfo;
using Prisarix.Utils.BugsService;

namespace Prisarix.Dropship.Resources;

public sealed class RevitServices : IRevitServices
{
	#region Constants and fields
	private readonly Dictionary<Type, IRevitService> _services = new();
	#endregion

	#region ctors
	private RevitServices()
	{
		var applicationInformation = ApplicationInformation.Instance;
		var userInfoService = new UserInfoService(applicationInformation);
		var saveFeedbackService = new SaveFeedbackAndBugCommentService();
		var bugService = new BugsService();
		var dropshipService = new DropshipBugsAndFeedbackService(bugService);
		var bugSender = new BugSender(applicationInformation,
		                              userInfoService,
		                              saveFeedbackService,
		                              dropshipService);

		// Keys are exact interface types, so a lookup must ask for that interface. BugsService and
		// the Dropship adapter are not registered and are reached only through the bug sender.
		// Dictionary.Add throws on a repeated key.
		_services.Add(typeof (IUserInfoService), userInfoService);
		_services.Add(typeof (ISaveFeedbackAndBugCommentService), saveFeedbackService);
		_services.Add(typeof (IBugSender), bugSender);
		_services.Add(typeof (IProjectSettingsService), new ProjectSettingsService());
	}
	#endregion

	#region Public methods
	public static RevitServices Instance { get; } = new();

	public T? GetService<T>() where T : IRevitService
	{
		// A type with no entry leaves service null, and the method returns the default value
		// instead of throwing.
		_services.TryGetValue(typeof (T), out var service);
		return (T?)service;
	}
	#endregion
}
