/*
 * Identifies a project row by its table type and integer id, with value equality supplied by the
 * record struct.
 */
using System;

namespace Prisarix.ASU.Core.ProjectModel.Store;

public readonly record struct ProjectRowKey( Type Table, int Id );
