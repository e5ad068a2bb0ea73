using System;
using System.IO;
using System.Text;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Prisarix.Scaffolding;

namespace Prisarix.AgentChat.Models.GigaChat;

/// <summary>
/// The Russian Trusted root that the GigaChat's servers' certificates are signed with.
/// </summary>
/// <remarks>
/// <para>It is not among the roots a system trusts out of the box, so the connection checks
/// the servers' chains against it.</para>
/// <para>Disposing it disposes the handler and the root.</para>
/// </remarks>
internal sealed class GigaChatTrust : Disposable
{
    /// <summary>
    /// The name of the embedded resource that holds the root.
    /// </summary>
    private const string RootResource = "Prisarix.AgentChat.Models.GigaChat.russian-trusted-root-ca.pem";

    private readonly X509Certificate2 _root;
    private readonly HttpClientHandler _handler;

    public GigaChatTrust(X509Certificate2 root)
    {
        Guard.ThrowIf.Argument.IsNull(root);

        _root = root;
        // net48 has no SocketsHttpHandler; HttpClientHandler takes the same check of the server's chain.
        _handler = new HttpClientHandler
        {
            ServerCertificateCustomValidationCallback = (_, certificate, chain, errors) =>
                Validate(certificate, chain, errors)
        };
    }

    /// <summary>
    /// The handler of the connection to GigaChat.
    /// </summary>
    public HttpMessageHandler Handler => _handler;

    /// <summary>
    /// Loads the root from the copy embedded in the assembly.
    /// </summary>
    public static X509Certificate2 LoadRoot()
    {
        using Stream stream = typeof(GigaChatTrust).Assembly.GetManifestResourceStream(RootResource)
            ?? throw new InvalidOperationException(
                $"Resource '{RootResource}' is missing.");

        using StreamReader reader = new(stream, Encoding.ASCII);
        // net48 has no X509Certificate2.CreateFromPem: the Base64 body between the PEM lines is the DER certificate.
        string pem = reader.ReadToEnd();
        int begin = pem.IndexOf("-----BEGIN CERTIFICATE-----", StringComparison.Ordinal);
        int end = pem.IndexOf("-----END CERTIFICATE-----", StringComparison.Ordinal);
        if (begin < 0 || end < begin)
            throw new InvalidOperationException($"Resource '{RootResource}' holds no PEM certificate.");
        begin += "-----BEGIN CERTIFICATE-----".Length;
        return new X509Certificate2(Convert.FromBase64String(pem.Substring(begin, end - begin)));
    }

    /// <summary>
    /// Tells whether the certificate a server has offered is trusted.
    /// </summary>
    public bool Validate(X509Certificate? certificate, X509Chain? chain, SslPolicyErrors errors)
    {
        // Chains that already pass the system's own checks need no further look.
        if (errors == SslPolicyErrors.None)
            return true;

        // A certificate whose name is not the one asked for is a different matter
        // altogether, and is not softened.
        if (errors != SslPolicyErrors.RemoteCertificateChainErrors || certificate is null)
            return false;

        using X509Chain chainPolicy = new();
        // Revocation is not checked, since the pinned root is what is relied on here.
        chainPolicy.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
        // The unknown-authority allowance lets the chain build even though the root is not
        // installed; the final comparison below is what decides trust.
        chainPolicy.ChainPolicy.VerificationFlags =
            X509VerificationFlags.AllowUnknownCertificateAuthority;
        chainPolicy.ChainPolicy.ExtraStore.Add(_root);

        // The root may not be among those the system keeps. The chain is built from the
        // root and what the server sent, and is trusted only if it ends at that root.
        if (chain is not null)
        {
            // The server's intermediates are added so the chain can reach the root without
            // fetching them.
            foreach (X509ChainElement element in chain.ChainElements)
                chainPolicy.ChainPolicy.ExtraStore.Add(element.Certificate);
        }

        using X509Certificate2 copy = new(certificate);

        if (!chainPolicy.Build(copy))
            return false;

        X509ChainElementCollection elements = chainPolicy.ChainElements;
        // Trust is granted only when the built chain ends at exactly the embedded root, compared
        // byte for byte.
        return elements[elements.Count - 1].Certificate.RawData.AsSpan()
            .SequenceEqual(_root.RawData);
    }

    protected override void FreeManagedResources()
    {
        _handler.Dispose();
        _root.Dispose();
    }
}
