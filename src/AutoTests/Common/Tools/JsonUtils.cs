/*
 * Reads, writes and clones objects as JSON using one shared options instance that the static
 * constructor builds once. That instance sets relaxed escaping, skips comments, indents output,
 * writes enums as strings, and adds exception, polymorphic and output-type converters. SaveJson
 * can refuse to overwrite an existing file, then creates the target folder and writes the
 * serialized text.
 */
using System;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using Eldeza.Cds.Serialization;
using Eldeza.Cds.Serialization.Output;

#pragma warning disable

namespace AutoTests.Common.Tools;

public static class JsonUtils {

#pragma warning disable

    static JsonUtils() {
        SerializerOptions       = new JsonSerializerOptions();
        SerializerOptions.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
        SerializerOptions.ReadCommentHandling = JsonCommentHandling.Skip;
        SerializerOptions.WriteIndented = true;
        SerializerOptions.Converters.Add( new JsonStringEnumConverter() );
        SerializerOptions.Converters.Add( new SimpleExceptionConverter() );
        SerializerOptions.Converters.Add( new PolymorphicTypeAwareConverterFactory(
            new PolymorphicTypeAwareConverterOptions() {
                Policy = PolymorphicTypeAwareConverterPolicy.DonTUseGenericArgumentsAtAll,
            }
        ) );
        // System.Text.Json uses the first converter in the list that can handle a type, so the
        // registration order here matters.
        EvosOutputJsonConverters.AddTo( SerializerOptions );
    }

    private static readonly JsonSerializerOptions SerializerOptions;

    public static T ReadJson<T>( string fileName ) {
        return Deserialize<T>( File.ReadAllText( fileName ) );
    }

    public static void SaveJson( object o, string fileName, bool canOverwrite = true ) {

        if ( !canOverwrite ) {
            // This runs before the directory is created, so a refused overwrite leaves the file
            // system unchanged.
            PathUtils.EnsureFileDoesNotExist( fileName );
        }

        var dir = Path.GetDirectoryName( fileName );
        // A bare file name has an empty directory part and is written relative to the current
        // directory.
        if ( !String.IsNullOrWhiteSpace( dir ) ) {
            PathUtils.EnsureDirExists( dir );
        }

        var json = Serialize( o );

        File.WriteAllText( fileName, json );
    }
    
    public static string Serialize( object o ) => JsonSerializer.Serialize( o, SerializerOptions );

    private static T Deserialize<T>( string json ) => JsonSerializer.Deserialize<T>( json, SerializerOptions );

    /// <summary>
    /// Uses default options rather than SerializerOptions, so the custom converters, string enums
    /// and comment skipping do not apply to clones.
    /// </summary>
    public static T Clone<T>( T source ) {
        var jsonString = JsonSerializer.Serialize( source );
        return JsonSerializer.Deserialize<T>( jsonString );
    }
    
}
