using System;

using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

public class TSAInfo
{
    public TSAInfo()
    {
        // This is always non-null. Its parts are null when the token omits them.
        Accuracy = new TSAAccuracy();
    }

    /// <summary>
    /// Ora la care a fost creata marca temporala semnata
    /// </summary>
    public DateTime SignatureTime { get; internal set; }


    public TSAAccuracy Accuracy { get; internal set; }
    
    /// <summary>
    /// True only when the token attribute was found and parsed through to the end.
    /// </summary>
    public bool IsTimeStamped { get; internal set; }

    /// <summary>
    /// Certificatul care atesta marca temporala
    /// </summary>
    public X509Certificate2 Certificate { get; internal set; }

    /// <summary>
    /// Algoritmul folosit pentru hash-reoa documentului semnat
    /// </summary>
    public Oid HashAlgorithm { get; internal set; }

    /// <summary>
    /// Politica TSA
    /// </summary>
    public Oid Policy { get; internal set; }

    /// <summary>
    /// Seria TSA
    /// </summary>
    public String SerialNumber { get; internal set; }

    /// <summary>
    /// The nonce as a decimal string, or null when the token has none.
    /// </summary>
    public String Nonce { get; internal set; }

    /// <summary>
    /// Taken from the token's optional TSA field and null when absent. The dialog shows the
    /// certificate's name instead.
    /// </summary>
    public String TSAServerName { get; internal set; }
}
