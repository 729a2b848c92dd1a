using System;

using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

/// <summary>
/// Values are set only inside this assembly. Missing data shows up as null or DateTime.MinValue.
/// </summary>
public class SignatureInfo
{
    public SignatureInfo()
    {
        // This is never null, so callers can read Timestamping.IsTimeStamped without a null check.
        Timestamping = new TSAInfo();
    }

    /// <summary>
    /// Certificatul persoanei ce a semnat paketul
    /// </summary>
    public X509Certificate2 SignatureCertificate { get; internal set; }

    /// <summary>
    /// Ora la care a fost semnat pachetul electronic
    /// </summary>
    public DateTime SignatureTime { get; internal set; }

    /// <summary>
    /// Algoritmul folosit pentru hash
    /// </summary>
    public Oid HashAlgorithm { get; internal set; }

    // timestamping info/////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Informatii despre TSA -- marca temporala
    /// </summary>
    public TSAInfo Timestamping { get; internal set; }

    /// <summary>
    /// True only when the signature verifies with the signer certificate's key. Trust and
    /// revocation are not part of it.
    /// </summary>
    public bool SignatureIsValid { get; internal set; }
}
