using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

/// <summary>
/// Settings of the RFC 3161 time-stamping server that PKCS7Sign asks. A null ServerURL signs
/// without a timestamp.
/// </summary>
public class TSAConfiguration
{
    public TSAConfiguration()
    {
        ServerURL = null;
        HashAlgorithm = DigestAlgorithm.SHA256;
        PolicyOID = null;
        UseNonce = true;
        ServerTimeout = 30000;
        UserName = null;
        Password = null;
        AuthenticationCertificate = null;
    }

    public string ServerURL { get; set; }

    /// <summary>
    /// Algoritmul folosit pentru amprenta semnaturii trimisa serverului
    /// </summary>
    public DigestAlgorithm HashAlgorithm { get; set; }

    public Oid PolicyOID { get; set; }

    public bool UseNonce { get; set; }

    /// <summary>
    /// Milliseconds, given to HttpWebRequest.Timeout
    /// </summary>
    public int ServerTimeout { get; set; }

    public string UserName { get; set; }

    public string Password { get; set; }

    public X509Certificate2 AuthenticationCertificate { get; set; }
}
