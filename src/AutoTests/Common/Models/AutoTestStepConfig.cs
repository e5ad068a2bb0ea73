/*
 * Holds the project and output paths, both required and non-empty, with no check that they exist.
 */
using System.ComponentModel.DataAnnotations;

namespace AutoTests.Common.Models;

public class AutoTestStepConfig {
    
    [Required, MinLength( 1 )] public string ProjectPath { get; set; }
    [Required, MinLength( 1 )] public string OutputPath  { get; set; }
    
}
