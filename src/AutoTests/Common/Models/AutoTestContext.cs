/*
 * Root configuration for an auto-test run, grouping the collaboration server settings and the step
 * paths. Both sections start as new instances, so they are not null after construction, and
 * Required only fails if something sets them to null.
 */
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;

namespace AutoTests.Common.Models;

[SuppressMessage( "ReSharper", "ClassNeverInstantiated.Global" ),                      // Используется в AutoTestPlugin
    SuppressMessage( "ReSharper", "MemberCanBePrivate.Global" ),                       // Вся конфигурация должна быть публичной
    SuppressMessage( "ReSharper", "PropertyCanBeMadeInitOnly.Global" )                 // Используется в AutoTestPlugin
    ]
public class AutoTestContext {

    [Required] public CollaborationClientConfig CollaborationClientConfig { get; set; } = new();
    [Required] public AutoTestStepConfig        AutoTestStepConfig        { get; set; } = new();
    
    /// <summary>
    /// Carries no validation and defaults to false.
    /// </summary>
    public bool IsStressTestMode { get; set; }

}
