/*
 * Maps obsolete note type names to current types through OldNoteType attributes and repairs
 * patterns that still use those names. The static constructor scans the loaded types once and
 * builds a cache from each old name to its candidate types. TryConvertOldTypes handles each
 * pattern path at most once for the lifetime of the static set. For every invalid item it tries
 * each candidate type until one checks valid, then saves and rechecks the pattern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Studio.NoteCore;
using Prisarix.Extensions;

namespace Prisarix.Kit.Doc_Core.NoreCore
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
	public class OldNoteType : Attribute
	{
		public OldNoteType(string oldTypeName)
		{
			OldTypeName = oldTypeName;
		}

		public string OldTypeName { get; set; }
	}

	static class OldNoteTypesService
	{
		static OldNoteTypesService()
		{
			LoadOldTypesInfo();
		}

		public static void TryConvertOldTypes(NotePattern pattern)
		{
			// The path is recorded before conversion, so a later call for the same path returns at
			// once even if items stayed invalid.
			if (!ProcessedNotePatterns.Add(pattern.Path))
			{
				return;
			}

			var incorrectPatternItems = pattern.Children.OfType<NotePatternItem>()
				.Where(patternItem => !patternItem.IsPatternValid);
			foreach (var notePatternItem in incorrectPatternItems)
			{
				var newTypes = GetNewTypes(notePatternItem.TypeName);
				// Candidates are tried in cache order; if none makes the item valid, it keeps the
				// last type tried.
				foreach (var newType in newTypes)
				{
					notePatternItem.TypeName = newType.Name;
					NotePattern.DoDelayChecking(notePatternItem);
					if (notePatternItem.IsPatternValid)
					{
						break;
					}
				}
			}

			// The pattern is saved even when no item was changed.
			pattern.Save();
			NotePattern.DoDelayChecking(pattern);
		}

		private static IEnumerable<Type> GetNewTypes(string oldTypeName)
		{
			return NewTypesByOldTypesCache.TryGetValue(oldTypeName, out var result)
				? result
				: new List<Type>();
		}

		private static void LoadOldTypesInfo()
		{
			var typesWithOldType = AppDomain.CurrentDomain.LoadTypesWithAttribute(typeof(OldNoteType));
			foreach (var type in typesWithOldType)
			{
				var noteTypeAttributes = type.GetCustomAttributes(typeof(OldNoteType), true).OfType<OldNoteType>();
				var oldNoteTypes = noteTypeAttributes.Select(attr => attr.OldTypeName).ToList();
				AddToNewTypesByOldCache(type, oldNoteTypes);
			}
		}

		private static void AddToNewTypesByOldCache(Type newType, List<string> oldNoteTypes)
		{
			foreach (var oldNoteType in oldNoteTypes)
			{
				// One old name can map to several new types, and a single type can claim several
				// old names because the attribute allows multiple uses.
				if (!NewTypesByOldTypesCache.TryGetValue(oldNoteType, out var noteTypes))
				{
					noteTypes = new List<Type>();
					NewTypesByOldTypesCache.Add(oldNoteType, noteTypes);
				}

				noteTypes.Add(newType);
			}
		}

		#region Поля

		private static readonly Dictionary<string, List<Type>> NewTypesByOldTypesCache = new();
		private static readonly HashSet<string> ProcessedNotePatterns = new();

		#endregion Поля
	}
}
