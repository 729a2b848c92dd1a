/*
 * Prepares the tests' shared environment once per app domain, through the static constructor. A
 * shell script builds the certificates and revocation lists in a temporary folder. certmgr
 * installs the authority as trusted and each signer with its key. Python servers are then started
 * and polled until they accept connections. Helpers load a certificate by name and write
 * CMS-signed files into the same folder, and the started server processes are killed when the
 * domain unloads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

// The tests' input, made once a run by make-data.sh: the test authority JalleLin, trusted, and its
// signers, installed with their keys in the current user's Mono store; its CRL served on 127.0.0.1,
// and the TSA stand-in on 127.0.0.1, open and with Basic credentials.
static class Data
{
    /// <summary>
    /// The ports of the revocation list server, the open time-stamping server and the
    /// credential-checking one. NoServerPort gets no listener, so any connection to it fails.
    /// </summary>
    public const int CrlPort = 18471, TsaPort = 18472, AuthTsaPort = 18473, NoServerPort = 18479;
    /// <summary>
    /// Four levels up from the test binary's folder: the folder that holds tests and stubs.
    /// </summary>
    public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
    public static readonly string Dir = Path.Combine(Path.GetTempPath(), "security-tests");
    static readonly List<Process> servers = new List<Process>();

    static Data()
    {
        // The script receives Dir and the CRL port. If Dir does not exist yet, Run uses Root as
        // the working directory; every later command runs inside Dir, where the generated files
        // are.
        Run("bash", Root + "/tests/make-data.sh " + Dir + " " + CrlPort);
        Run("certmgr", "-add -c Trust ca.crt");
        foreach (string name in new[] { "signer", "second", "expired", "revoked", "nocrl", "other" })
        {
            // Each key is imported from its .pfx and then looked up again by thumbprint. A
            // certificate that comes back without its private key stops the whole setup.
            Run("certmgr", "-importKey -c -p test My " + name + ".pfx");
            Run("certmgr", "-add -c My " + name + ".crt");
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2Collection found = store.Certificates.Find(X509FindType.FindByThumbprint, Cert(name).Thumbprint, false);
            store.Close();
            if (found.Count == 0 || !found[0].HasPrivateKey)
                throw new Exception(name + " came back from the store without its key");
        }
        Serve(CrlPort, "-m http.server " + CrlPort + " --bind 127.0.0.1");
        Serve(TsaPort, Root + "/stubs/tsa.py " + TsaPort + " tsa.crt tsa.key");
        Serve(AuthTsaPort, Root + "/stubs/tsa.py " + AuthTsaPort + " tsa.crt tsa.key ana secret");
        AppDomain.CurrentDomain.DomainUnload += delegate { foreach (Process p in servers) p.Kill(); };
    }

    static void Run(string file, string arguments)
    {
        // Standard output is redirected so the tools' chatter stays out of the test log.
        ProcessStartInfo info = new ProcessStartInfo(file, arguments) { WorkingDirectory = Directory.Exists(Dir) ? Dir : Root, UseShellExecute = false, RedirectStandardOutput = true };
        using (Process p = Process.Start(info))
        {
            // The pipe is read to the end before WaitForExit, so a tool that writes a lot cannot
            // block on a full pipe. A nonzero exit code throws.
            p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            if (p.ExitCode != 0)
                throw new Exception(file + " " + arguments + " failed");
        }
    }

    static void Serve(int port, string arguments)
    {
        // exec makes python3 replace the shell, so the tracked process is the server itself and
        // Kill stops it. All output is appended to servers.log in Dir.
        servers.Add(Process.Start(new ProcessStartInfo("bash", "-c \"exec python3 " + arguments + " >>servers.log 2>&1\"") { WorkingDirectory = Dir, UseShellExecute = false }));
        // Up to 100 connection attempts 100 ms apart, about ten seconds. The first successful
        // connection returns; if none succeeds, setup throws.
        for (int i = 0; i < 100; i++)
        {
            try { new TcpClient("127.0.0.1", port).Close(); return; }
            catch (SocketException) { Thread.Sleep(100); }
        }
        throw new Exception("no server on port " + port);
    }

    public static X509Certificate2 Cert(string name)
    {
        // Loaded from the generated .pfx with the shared test password, so the certificate carries
        // its private key.
        return new X509Certificate2(Path.Combine(Dir, name + ".pfx"), "test");
    }

    // A file of this run's folder holding content signed by each signer, with a signing time and,
    // when given, a document name attribute.
    public static string Signed(string fileName, string content, string documentName, params string[] signers)
    {
        // The content is attached, because the ContentInfo is not marked detached. Each name in
        // signers adds one SignerInfo over that same content.
        SignedCms signedCms = new SignedCms(new ContentInfo(System.Text.Encoding.UTF8.GetBytes(content)));
        foreach (string signer in signers)
        {
            CmsSigner cmsSigner = new CmsSigner(Cert(signer));
            // A fixed UTC signing time, so tests can compare the shown local time exactly.
            cmsSigner.SignedAttributes.Add(new Pkcs9SigningTime(new DateTime(2026, 3, 4, 5, 6, 7, DateTimeKind.Utc)));
            if (documentName != null)
                cmsSigner.SignedAttributes.Add(new Pkcs9DocumentName(documentName));
            signedCms.ComputeSignature(cmsSigner, false);
        }
        string path = Path.Combine(Dir, fileName);
        File.WriteAllBytes(path, signedCms.Encode());
        return path;
    }
}
