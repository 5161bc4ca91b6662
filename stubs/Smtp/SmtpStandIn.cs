// Stand-in for the launch report's mail server: a small SMTP server on 127.0.0.1 that offers
// STARTTLS with a certificate made at its start for localhost (and trusted by this user), accepts
// AUTH, and hands on each mail it receives. SmtpServer does the protocol's work, MimeKit the parsing.
using System.Buffers;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using MimeKit;
using SmtpServer;
using SmtpServer.Authentication;
using SmtpServer.Protocol;
using SmtpServer.Storage;

public static class SmtpStandIn
{
    /// <summary>Starts listening on 127.0.0.1:port; onMail gets each mail's subject and body.</summary>
    public static SmtpServer.SmtpServer Start(int port, Action<string, string> onMail, CancellationToken token)
    {
        var options = new SmtpServerOptionsBuilder()
            .ServerName("localhost")
            .Endpoint(b => b.Endpoint(new IPEndPoint(IPAddress.Loopback, port)).IsSecure(false).Certificate(TrustedCertificate(token)).AllowUnsecureAuthentication(false))
            .Build();
        var services = new SmtpServer.ComponentModel.ServiceProvider();
        services.Add(new Store(onMail));
        services.Add(new AnyUser());
        var server = new SmtpServer.SmtpServer(options, services);
        _ = server.StartAsync(token);
        return server;
    }

    /// <summary>A new certificate for localhost, added to this user's trusted roots until the
    /// token stops this server. Its subject is its own (roots of one subject would hide each
    /// other), so other servers' certificates stay and still check.</summary>
    static X509Certificate2 TrustedCertificate(CancellationToken token)
    {
        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest("CN=localhost, O=SMTP stand-in, OU=" + Guid.NewGuid().ToString("N"), rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var names = new SubjectAlternativeNameBuilder();
        names.AddDnsName("localhost");
        names.AddIpAddress(IPAddress.Loopback);
        request.CertificateExtensions.Add(names.Build());
        request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
        using var made = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(30));
        var cert = X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx), null);
        void Roots(Action<X509Store> change)
        {
            using var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            change(store);
        }
        var trusted = X509CertificateLoader.LoadCertificate(cert.RawData);
        Roots(store => store.Add(trusted));
        token.Register(() => Roots(store => store.Remove(trusted)));
        return cert;
    }

    sealed class Store(Action<string, string> onMail) : MessageStore
    {
        public override async Task<SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction, ReadOnlySequence<byte> buffer, CancellationToken token)
        {
            using var stream = new MemoryStream(buffer.ToArray());
            var message = await MimeMessage.LoadAsync(stream, token);
            onMail(message.Subject, message.TextBody?.Trim());
            return SmtpResponse.Ok;
        }
    }

    sealed class AnyUser : UserAuthenticator
    {
        public override Task<bool> AuthenticateAsync(ISessionContext context, string user, string password, CancellationToken token) => Task.FromResult(true);
    }
}
