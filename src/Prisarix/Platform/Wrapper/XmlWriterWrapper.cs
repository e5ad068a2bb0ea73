/*
 * Creates XmlWriter instances, adding the file name to argument errors and turning I/O failures
 * into a localized error message box. After showing the box on an IOException, the file overload
 * returns null, so callers must check the result.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;

namespace Prisarix.Platform.Wrapper
{
	[PublicAPI]
	public static class XmlWriterWrapper
	{
		public static XmlWriter Create(String outputFileName, XmlWriterSettings settings = null)
		{
			Guard.ThrowIf.Argument.IsNull(outputFileName, nameof( outputFileName ));
			try {
				return XmlWriter.Create(outputFileName, settings);
			}
			catch (ArgumentException ex) {
				// The new exception carries only the combined message; the caught exception is not
				// attached as its inner exception.
				throw new ArgumentException(ex.Message + " Incorrect file name: \"" + outputFileName + "\".");
			}
			catch (IOException) {
				String message = string.Format(PlatformLocalizationDictionary.ОшибкаПриПопыткеЗаписиФайла__0__.GetLocalizedString( ), outputFileName);
				CwPlatform.ResolveNotNull<IMessageBox>( ).Show(message, PlatformLocalizationDictionary.Error, MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return null;
			}
		}

		public static XmlWriter Create(StringWriter output, XmlWriterSettings settings = null)
		{
			return XmlWriter.Create(output, settings);
		}
	}
}
