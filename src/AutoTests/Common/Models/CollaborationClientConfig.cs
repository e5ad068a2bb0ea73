/*
 * Collaboration server settings checked by DataAnnotations. The URL must be absolute and local,
 * and the project and branch need at least two characters. DefaultValue only describes defaults,
 * so these init-only properties stay null unless supplied.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using AutoTests.Common.Attributes;

namespace AutoTests.Common.Models;

public sealed class CollaborationClientConfig {
    [Required]
    [IsLocalUrl]
    [DefaultValue( "http://127.0.0.1:7090/" )]
    public string ServerUrl { get; init; }

    [Required]
    [MinLength( 2 )]
    [DefaultValue( "ПримерЭтажей" )]
    public string ServerProject { get; init; }

    [Required]
    [MinLength( 2 )]
    [DefaultValue( "main" )]
    public string ServerBranch { get; init; }
}
