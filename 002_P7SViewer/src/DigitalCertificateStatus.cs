/// <summary>
/// Results of time, OCSP and CRL checks on a certificate.
/// </summary>
public enum DigitalCertificateStatus
{
    NotTimeValid,
    TimeValid,

    OCSPRevoked,
    OCSPValid,
    OCSPUnknown,
    OCSPError,
    OCSPNotFound,

    CRLRevoked,
    CRLNotFound,
    CRLError,
    CRLValid
}
