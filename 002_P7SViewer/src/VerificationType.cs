/// <summary>
/// Selects how a certificate is checked: local clock, OCSP or CRL.
/// </summary>
public enum VerificationType
{
    LocalTime,
    OCSP,
    CRL
}
