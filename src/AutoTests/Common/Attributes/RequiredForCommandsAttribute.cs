/*
 * Makes a property required only when ValidationContext.Items holds a CommandName matching,
 * case-insensitively, one of the commands given to the constructor; in every other case the value
 * passes. The caller must put CommandName into Items before validation runs, or this check never
 * triggers.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace AutoTests.Common.Attributes;

public sealed class RequiredForCommandsAttribute : ValidationAttribute {
    private readonly string[] _commands;

    public RequiredForCommandsAttribute( params string[] commands ) {
        _commands = commands;
    }

    protected override ValidationResult IsValid( object value, ValidationContext validationContext ) {
        // Get the command name from the validation context
        if ( validationContext.Items.TryGetValue( "CommandName", out var commandNameObj ) ) {
            // Null or whitespace-only strings fail, while other types only fail when null. For
            // example, with commands ("run", "export"), a CommandName of "RUN" and a value of "
            // " fails, but a CommandName of "build" passes.
            if ( commandNameObj is string commandName &&
                _commands.Any( c => c.Equals( commandName, StringComparison.OrdinalIgnoreCase ) ) ) {
                // Only validate if the current command is in our allowed list
                if ( value == null || (value is string str && string.IsNullOrWhiteSpace( str )) ) {
                    return new ValidationResult( ErrorMessage ?? $"Параметр {validationContext.DisplayName} обязателен для команды '{commandName}'.", new[] { validationContext.MemberName } );
                }
            }
        }

        return ValidationResult.Success;
    }
}
