using System;

namespace Prisarix.AgentChat.Presentation;

/// <summary>
/// Opens the web address with the program that the user registered for it.
/// </summary>
internal interface IWebBrowser
{
    /// <summary>
    /// Opens the address with the program that the user registered for it.
    /// </summary>
    /// <exception cref="Exception">
    /// The address could not be opened.
    /// </exception>
    void Open(Uri address);
}
