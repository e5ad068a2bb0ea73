using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prisarix.AgentChat.Products;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Conversations;

/// <summary>A product's folder, under the folder of all the conversations.</summary>
internal sealed class ProductFolder
{
	private const string InstructionsFileName = "instructions.md";

	/// <summary>Initializes the folder of a product.</summary>
	/// <param name="dataFolder">The folder of all the conversations.</param>
	/// <param name="productId">The product's identifier, and the name of its folder.</param>
	public ProductFolder(string dataFolder, string productId)
	{
		Guard.ThrowIf.Argument.IsNull(dataFolder);
		Guard.ThrowIf.Argument.IsNull(productId);

		this.ProductId = productId;
		this.Path = System.IO.Path.Combine(dataFolder, productId);
		this.InstructionsFile = System.IO.Path.Combine(this.Path, InstructionsFileName);
	}

	/// <summary>The product's identifier.</summary>
	public string ProductId { get; }

	/// <summary>The folder's path.</summary>
	public string Path { get; }

	/// <summary>The path the product's agent instructions have when stored apart (the file need not exist yet).</summary>
	public string InstructionsFile { get; }

	/// <summary>The folder of a project of this product.</summary>
	/// <param name="project">The project.</param>
	public ProjectFolder Project(ChatProject project)
	{
		Guard.ThrowIf.Argument.IsNull(project);

		return new ProjectFolder(this, project);
	}

	/// <summary>Every conversation's journal, active ones and archived ones alike.</summary>
	public System.Collections.Immutable.ImmutableArray<JournalLocation> FindJournals()
	{
		System.Collections.Immutable.ImmutableArray<JournalLocation>.Builder locations =
			System.Collections.Immutable.ImmutableArray.CreateBuilder<JournalLocation>();
		// Every subfolder of the product folder is taken as a project folder.
		foreach (string projectPath in this.FindProjectPaths())
		{
			string file = ProjectFolder.JournalFileIn(projectPath);
			if (System.IO.File.Exists(file))
			{
				locations.Add(new JournalLocation(file, isArchived: false));
			}

			// Archived journals are collected even when the project has no active journal file.
			locations.AddRange(FindArchived(projectPath).Select(archived => new JournalLocation(archived, isArchived: true)));
		}

		return locations.ToImmutable();
	}

	/// <summary>The archived conversations of the folder.</summary>
	public ArchiveContents FindArchive()
	{
		// The total is the sum of the archived files' lengths in bytes; an empty archive gives a
		// count of 0 and a size of 0.
		List<FileInfo> files = FindProjectPaths().SelectMany(FindArchived).Select(file => new FileInfo(file)).ToList();
		return new ArchiveContents(files.Count, files.Sum(file => file.Length));
	}

	/// <summary>Deletes the archived conversations and the folders left empty.</summary>
	public void DeleteArchive()
	{
		foreach (string projectPath in this.FindProjectPaths())
		{
			// The file list is materialised before deleting so that the folder is not changed
			// while it is being enumerated.
			foreach (string file in FindArchived(projectPath).ToList())
			{
				File.Delete(file);
			}

			string archiveFolder = ProjectFolder.ArchiveFolderIn(projectPath);
			// The archive folder is removed only once it is empty, so any other entries in it are
			// kept.
			if (Directory.Exists(archiveFolder) && !Directory.EnumerateFileSystemEntries(archiveFolder).Any())
			{
				Directory.Delete(archiveFolder);
			}
		}
	}

	private static IEnumerable<string> FindArchived(string projectPath)
	{
		string folder = ProjectFolder.ArchiveFolderIn(projectPath);

		return Directory.Exists(folder) ? Directory.EnumerateFiles(folder, "*.jsonl") : Enumerable.Empty<string>();
	}

	private IEnumerable<string> FindProjectPaths()
	{
		// A product whose folder does not exist yet has no projects, so this yields nothing
		// instead of throwing.
		return Directory.Exists(this.Path) ? Directory.EnumerateDirectories(this.Path) : Enumerable.Empty<string>();
	}
}
