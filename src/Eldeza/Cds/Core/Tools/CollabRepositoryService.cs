/*
 * Keeps a local cache of a collaborative repository per project under the temp folder and syncs it
 * with a server. It reads levels from the cache, or imports a data stream and commits and pushes
 * the changes. PrepareRepository creates the cache if needed, sets or validates the server
 * configuration, pulls, then opens and optionally checks out the branch's last commit. Each step
 * opens and disposes its own repository instance, so at most one stays open, and only the one
 * returned to the caller outlives its step. ExecuteWithRetry runs a whole operation and, on any
 * exception, deletes the cache and runs it once more. Messages go both to the caller's
 * ResultOutput and to the logger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using Eldeza.Api.Model.Models;
using Eldeza.Api.Model.Publish;
using Eldeza.Api.Repository.VCS;
using Eldeza.Cds.Core.Tools.Interfaces;
using Eldeza.Collaboration.VCS;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.RepositoryCommands.VCS;
using Microsoft.Extensions.Logging;
using Prisarix.Common.Guard;
using Evos.Api.Model.Output;

namespace Eldeza.Cds.Core.Tools;

public sealed class CollabRepositoryService : ICollabRepositoryService
{
    /// <summary>
    /// The entry assembly's name becomes one folder in the cache path. If it is null, the executing
    /// assembly's name is used, and an empty string makes Path.Combine skip the segment.
    /// </summary>
    private static readonly string AppName = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name ?? "";

    private readonly IApiConcurrentRepositoryFactoryProxy _repositoryFactoryProxy;
    private readonly IApiRepositoryVCSControllerFactoryProxy _vcsControllerFactoryProxy;
    private readonly IRepositoryLevelFinder _levelFinder;
    private readonly IRepositoryImporter _importer;
    private readonly ILogger<CollabRepositoryService> _logger;
    private const string RepoCacheDirName = "RepoCache";

    public CollabRepositoryService(
        IApiConcurrentRepositoryFactoryProxy repositoryFactory,
        IApiRepositoryVCSControllerFactoryProxy vcsControllerFactory,
        IRepositoryLevelFinder levelFinder,
        IRepositoryImporter importer,
        ILogger<CollabRepositoryService> logger)
    {
        ThrowIf.Argument.IsNull(repositoryFactory, nameof(repositoryFactory));
        ThrowIf.Argument.IsNull(vcsControllerFactory, nameof(vcsControllerFactory));
        ThrowIf.Argument.IsNull(levelFinder, nameof(levelFinder));
        ThrowIf.Argument.IsNull(importer, nameof(importer));
        ThrowIf.Argument.IsNull(logger, nameof(logger));

        _repositoryFactoryProxy = repositoryFactory;
        _vcsControllerFactoryProxy = vcsControllerFactory;
        _levelFinder = levelFinder;
        _importer = importer;
        _logger = logger;
    }

    /// <summary>
    /// Returns the levels found in the synced repository file; on failure Data stays null and the
    /// errors are in Result.
    /// </summary>
    public ResultWithData<List<EldezaLevelLocation>> GetLevels(string serverUrl, string projectName, string branchName)
    {
        ThrowIf.Argument.IsNullOrEmpty(serverUrl);
        ThrowIf.Argument.IsNullOrEmpty(projectName);
        ThrowIf.Argument.IsNullOrEmpty(branchName);

        var response = new ResultWithData<List<EldezaLevelLocation>>();
        response.Result = ExecuteWithRetry(projectName, result =>
        {
            // The repository is opened only to run create, pull and checkout, and it is disposed
            // at once so the level finder can read the file from disk by path.
            using (PrepareRepository(serverUrl, projectName, branchName, result, doCheckout: true))
            {
            }

            var filePath = GetRepoFilePath(projectName);
            response.Data = _levelFinder.GetLevels(filePath);
        });

        return response;
    }

    /// <summary>
    /// Imports the stream into the branch's cached repository, then commits and pushes if the
    /// import produced changes. Failures are not thrown; they are reported through the returned
    /// ResultOutput.
    /// </summary>
    public ResultOutput ImportAndPush(
        string serverUrl,
        string projectName,
        string branchName,
        Stream dataStream)
    {
        ThrowIf.Argument.IsNullOrEmpty(serverUrl);
        ThrowIf.Argument.IsNullOrEmpty(projectName);
        ThrowIf.Argument.IsNullOrEmpty(branchName);
        ThrowIf.Argument.IsNull(dataStream);

        Stream processingStream = dataStream;
        MemoryStream? buffer = null;

        // The retry reads the stream a second time, so a non-seekable stream is copied into memory
        // once. The copy is disposed in the finally block, while the caller's stream is left open.
        if (!dataStream.CanSeek)
        {
            buffer = new MemoryStream();
            dataStream.CopyTo(buffer);
            buffer.Position = 0;
            processingStream = buffer;
        }

        try
        {
            // Internal logic handles exceptions and CleanupRepository
            return ExecuteWithRetry(projectName, result =>
            {
                // The position is reset before each attempt, because a failed first attempt may
                // have left it part-way through the data.
                processingStream.Position = 0;

                // Import runs inside this using block, so the repository is disposed before
                // CountUncommittedChanges and CommitAndPush open their own instances.
                using (var repository = PrepareRepository(serverUrl, projectName, branchName, result))
                {
                    _importer.ImportFromStream(result, repository, processingStream);
                        
                    // The importer reports errors through the result rather than by throwing.
                    // Turning a non-Correct state into an exception is what triggers
                    // ExecuteWithRetry's clean second attempt.
                    if (result.State != ResultOutputState.Correct)
                        throw new InvalidOperationException("Ошибка импорта. Подробности в выводе.");
                }

                if (CountUncommittedChanges(projectName) > 0)
                {
                    CommitAndPush(projectName, branchName, result);
                }
                else
                    _logger.LogWarning("Nothing to commit");
            });
        }
        finally
        {
            buffer?.Dispose();
        }
    }

    /// <summary>
    /// Returns an open repository that the caller owns and must dispose. It is created from the
    /// server if it is missing, validated and pulled if it exists, and checked out to the branch's
    /// last commit unless doCheckout is false.
    /// </summary>
    public IConcurrentRepository PrepareRepository(
        string serverUrl,
        string projectName,
        string branchName,
        ResultOutput resultOutput,
        bool doCheckout = true)
    {
        ThrowIf.Argument.IsNullOrEmpty(serverUrl);
        ThrowIf.Argument.IsNullOrEmpty(projectName);
        ThrowIf.Argument.IsNullOrEmpty(branchName);
        ThrowIf.Argument.IsNull(resultOutput);

        var filePath = GetRepoFilePath(projectName);
        // Whether the repository file exists decides between creating a new repository with a
        // server configuration and checking the stored configuration against the requested one.
        var isExistingRepo = File.Exists(filePath);

        Log(resultOutput, OutputLevel.Information,
            isExistingRepo
                ? $"Открытие существующего репозитория: {filePath}"
                : $"Создание нового репозитория: {filePath}");

        // 1. Ensure repository exists and is initialized
        if (!isExistingRepo)
        {
            InitializeNewRepository(serverUrl, projectName, resultOutput);
        }

        // Both paths pull, so a newly created repository is filled from the server before it is
        // opened for checkout.
        PullRepository(isExistingRepo, serverUrl, projectName, resultOutput);

        return OpenAndCheckout(projectName, branchName, doCheckout, resultOutput);
    }
        
    /// <summary>
    /// Runs the action at most twice on the same ResultOutput. A first failure is logged as a
    /// warning, the cache directory is deleted, and the action is rerun. A second failure is
    /// written to the result and logged as an error, never rethrown.
    /// </summary>
    private ResultOutput ExecuteWithRetry(string projectName, Action<ResultOutput> action)
    {
        var result = new ResultOutput();
        try
        {
            action(result);
        }
        catch (Exception exception)
        {
            Log(result, OutputLevel.Warning,
                $"Первая попытка не удалась: {exception.Message}. Повтор с чистым репозиторием...");
            // The exception recorded for the first attempt is cleared, so the result reflects only
            // the retry.
            result.Exception = null;

            try
            {
                // If cleanup itself throws, the retry is skipped and that exception is the one
                // reported.
                CleanupRepository(projectName);
                action(result);
            }
            catch (Exception retryException)
            {
                Log(result, retryException);
            }
        }

        return result;
    }

    /// <summary>
    /// OpenNewRepository creates the repository file at the cache path. Storing the server URL and
    /// project name here is what lets the following pull know where to pull from.
    /// </summary>
    private void InitializeNewRepository(string serverUrl, string projectName, ResultOutput result)
    {
        using var newRepo =
            _repositoryFactoryProxy.OpenNewRepository(GetProjectLocation(projectName));

        var controller = _vcsControllerFactoryProxy.CreateController(newRepo);
        Log(result, OutputLevel.Information, $"Установка конфигурации сервера: {serverUrl} / {projectName}");

        if (!controller.SetServerConfiguration(false, serverUrl, projectName))
            throw new InvalidOperationException("Не удалось установить конфигурацию сервера.");
    }

    private void PullRepository(
        bool isExistingRepo,
        string serverUrl,
        string projectName,
        ResultOutput result)
    {
        // A separate instance is opened for the pull and disposed when the method ends.
        using var pullRepo = OpenRepository(projectName);
            
        // Only an existing cache is validated, because a new one has just received the requested
        // configuration.
        if (isExistingRepo) 
            ValidateServerConfiguration(pullRepo, serverUrl, projectName);

        var controller = _vcsControllerFactoryProxy.CreateController(pullRepo);
        Log(result, OutputLevel.Information, "Выполнение Pull...");

        // Both the controller's return value and the command result must report success; otherwise
        // the server's error message is thrown.
        if (!controller.Pull(out var commandResult) || !commandResult.IsSuccessful)
            throw new InvalidOperationException($"Ошибка Pull: {commandResult.ErrorMessage}");
    }

    /// <summary>
    /// If checkout throws, the repository is disposed before the exception propagates, so no
    /// instance leaks when no caller receives it.
    /// </summary>
    private IConcurrentRepository OpenAndCheckout(
        string projectName,
        string branchName,
        bool doCheckout,
        ResultOutput result)
    {
        var repository = OpenRepository(projectName);
        try
        {
            // 3. Optional: Checkout Branch
            if (doCheckout)
                CheckoutBranch(repository, branchName, result);

            return repository;
        }
        catch
        {
            repository.Dispose();
            throw;
        }
    }

    /// <summary>
    /// Throws unless the stored server URL and remote project name match the expected ones,
    /// ignoring case. This keeps a cache of one server or project from being reused for another
    /// with the same project name.
    /// </summary>
    private void ValidateServerConfiguration(IConcurrentRepository repository, string expectedUrl, string expectedProject)
    {
        using var readConn = repository.VCSReadConnection();
        var config = readConn.GetCurrentServerConfiguration();

        if (config == null)
            throw new InvalidOperationException("У существующего репозитория отсутствует конфигурация сервера.");

        if (!string.Equals(config.ServerUrl, expectedUrl, StringComparison.InvariantCultureIgnoreCase) ||
            !string.Equals(config.RemoteProjectName, expectedProject, StringComparison.InvariantCultureIgnoreCase))
        {
            throw new InvalidOperationException(
                $"Несоответствие конфигурации репозитория. " +
                $"Ожидалось: {expectedUrl}/{expectedProject}, " +
                $"Имеется: {config.ServerUrl}/{config.RemoteProjectName}");
        }
    }

    /// <summary>
    /// Picks the branch whose name matches, ignoring case, and checks out its last commit. Throws
    /// if the branch is missing, has no commits, or the checkout fails.
    /// </summary>
    private void CheckoutBranch(IConcurrentRepository repository, string branchName, IOutput result)
    {
        CommitId targetCommit;
        using (var readConn = repository.VCSReadConnection())
        {
            var branches = readConn.GetBranches();
            var targetBranch = branches.FirstOrDefault(b =>
                string.Equals(b.BranchName, branchName, StringComparison.InvariantCultureIgnoreCase));

            if (targetBranch == null)
                throw new InvalidOperationException(
                    $"Ветка '{branchName}' не найдена локально или удаленно.");

            // The chosen commit is the last one in the order GetCommits returns that belongs to
            // the branch.
            var lastCommit = readConn.GetCommits().LastOrDefault(c => c.BranchId == targetBranch.Id);
            if (lastCommit == null)
                throw new InvalidOperationException(
                    $"Ветка '{branchName}' существует, но не содержит коммитов.");
            
            targetCommit = lastCommit.Id;
        }
            
        // The read connection is closed before this point, so checkout runs without it open.
        Log(result, OutputLevel.Information, $"Переключение (Checkout) на коммит {targetCommit} в ветке '{branchName}'");
        if (!_vcsControllerFactoryProxy.CreateController(repository)
                .Checkout(targetCommit))
        {
            throw new InvalidOperationException($"Ошибка переключения (Checkout) на коммит {targetCommit}");
        }
    }
    /// <summary>
    /// Sums the operations of all local uncommitted transactions and logs a table with one row per
    /// transaction and a total. ImportAndPush commits only when the sum is above zero.
    /// </summary>
    private int CountUncommittedChanges(string projectName)
    {
        using var repository = OpenRepository(projectName);
        using var readConn = repository.VCSReadConnection();
        var transactions = readConn.LocalUncommittedChanges();
        var summary = new System.Text.StringBuilder();
        // The column widths, 35, 20 and 10 plus two spaces, add up to the 67-character separator
        // line. The total label is padded to 57 so the total lines up with the Changes column.
        summary.Append($"{"ID",-35} {"Description",-20} {"Changes",10}\n");

        var changesCount = 0;
        foreach (var transaction in transactions)
        {
            var desc = transaction.Description.ToString();

            summary.Append($"{transaction.Id,-35} {desc,-20} {transaction.Operations.Count,10}\n");
            changesCount += transaction.Operations.Count;
        }

        summary.Append(new string('-', 67) + "\n");
        summary.Append($"{"TOTAL:",-57}{changesCount,10}\n");
        _logger.LogInformation($"\n\n{summary}\n\n");

        if (changesCount == 0)
            _logger.LogWarning("No uncommitted changes!");

        return changesCount;
    }

    /// <summary>
    /// Commits the working changes with a message holding the local time, then pushes all. It
    /// throws first if the checked-out commit is not on the expected branch, comparing names
    /// without regard to case.
    /// </summary>
    private void CommitAndPush(string projectName, string branchName, IOutput result)
    {
        using var repository = OpenRepository(projectName);
            
        var controller = _vcsControllerFactoryProxy.CreateController(repository);
        var commitMessage = $"Imported {DateTime.Now}";
            
        using (var readConn = repository.VCSReadConnection())
        {
            var currentCommitId = readConn.GetCurrentCommitId();
            var currentCommit = readConn.GetCommit(currentCommitId);
            var currentBranch = readConn.GetBranch(currentCommit.BranchId);

            if (!string.Equals(currentBranch.BranchName, branchName, StringComparison.InvariantCultureIgnoreCase))
                throw new InvalidOperationException($"Текущая ветка '{currentBranch.BranchName}' не совпадает с ожидаемой '{branchName}'.");
        }

        Log(result, OutputLevel.Information, $"Создание коммита в текущей ветке '{branchName}'.");
        if (!controller.CreateCommit(commitMessage))
            throw new InvalidOperationException("Не удалось создать коммит");

        Log(result, OutputLevel.Information, "Отправка изменений (Push)...");
        // As with Pull, the push counts only when the controller call and the command result both
        // succeed.
        if (!controller.PushAll(out var pushResult) || !pushResult.IsSuccessful)
            throw new InvalidOperationException($"Ошибка Push: {pushResult.ErrorMessage}");

        Log(result, OutputLevel.Information, "Push выполнен успешно.");
    }

    /// <summary>
    /// Deletes the project's whole cache directory; a directory that does not exist is left alone.
    /// File attributes are first reset to Normal so read-only files do not block the recursive
    /// delete.
    /// </summary>
    private void CleanupRepository(string projectName)
    {
        var dirPath = GetRepoDirectory(projectName);
            
        if (!Directory.Exists(dirPath))
            return;

        _logger.LogWarning("Deleting repository cache at {Path}", dirPath);

        try
        {
            var dirInfo = new DirectoryInfo(dirPath);
            foreach (var file in dirInfo.GetFiles("*", SearchOption.AllDirectories))
            {
                file.Attributes = FileAttributes.Normal;
            }

            Directory.Delete(dirPath, recursive: true);

            // A directory still present after Delete is treated as a failure, so the retry never
            // runs against stale files.
            if (Directory.Exists(dirPath))
                throw new Exception("Директория репозитория всё ещё существует после попытки удаления!");
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to clean up repository directory at {Path}", dirPath);
            // The error is logged and rethrown, so ExecuteWithRetry reports it and skips the
            // second attempt.
            throw;
        }
    }

    /// <summary>
    /// For project "Alpha" this gives &lt;temp&gt;/&lt;AppName&gt;/RepoCache/Alpha, and
    /// GetRepoFilePath adds Alpha.repository inside it.
    /// </summary>
    private string GetRepoDirectory(string projectName)
    {
        return Path.Combine(Path.GetTempPath(), AppName, RepoCacheDirName, projectName);
    }

    public string GetRepoFilePath(string projectName)
    {
        return Path.Combine(GetRepoDirectory(projectName), projectName + ".repository");
    }

    private ProjectLocation GetProjectLocation(string projectName)
    {
        return new ProjectLocation(
            GetRepoFilePath(projectName));
    }

    private IConcurrentRepository OpenRepository(string projectName)
    {
        return _repositoryFactoryProxy.OpenRepository(
            GetProjectLocation(projectName));
    }
        
    /// <summary>
    /// Writes the message to the caller's output and mirrors it to the logger at the matching
    /// level. Levels other than these three reach only the output.
    /// </summary>
    private void Log(IOutput result, OutputLevel level, string message)
    {
        result.ToOutput(message, level);
        switch (level)
        {
            case OutputLevel.Information:
                _logger.LogInformation("{Message}", message);
                break;
            case OutputLevel.Warning:
                _logger.LogWarning("{Message}", message);
                break;
            case OutputLevel.Error:
                _logger.LogError("{Message}", message);
                break;
        }
    }

    private void Log(IResultOutput result, Exception ex)
    {
        result.ToOutput(ex);
        _logger.LogError(ex, "Operation failed");
    }
}
