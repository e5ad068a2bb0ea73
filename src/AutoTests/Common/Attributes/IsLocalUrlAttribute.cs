/*
 * Validates that a string property holds an absolute URL that mentions localhost or 127.0.0.1.
 * Non-string values, null included, pass here, so absence is left to Required.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace AutoTests.Common.Attributes;

public sealed class IsLocalUrlAttribute : ValidationAttribute {
    
    protected override ValidationResult IsValid( object value, ValidationContext validationContext ) {
        if ( value is not string strValue ) return ValidationResult.Success;

        // Relative URLs fail because UriKind.Absolute is required. This message always names the
        // value and ignores ErrorMessage.
        if ( !Uri.TryCreate( strValue, UriKind.Absolute, out _ ) ) {
            return new ValidationResult( $"{strValue} is not a valid URL.", new[] { validationContext.MemberName } );
        }

        if ( !(strValue.Contains( "localhost", StringComparison.OrdinalIgnoreCase ) || strValue.Contains( "127.0.0.1" )) ) {
            return new ValidationResult( ErrorMessage ?? "The URL must point to a local address (localhost or 127.0.0.1).",
                new[] { validationContext.MemberName } );
        }

        return ValidationResult.Success;
    }

}
