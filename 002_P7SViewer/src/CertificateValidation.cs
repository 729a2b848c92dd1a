/*
 * Checks a certificate in one of two ways and reports the outcome as a DigitalCertificateStatus.
 * LocalTime compares the machine clock with the certificate's validity window. OCSP and CRL both
 * build the same chain with online revocation checks, and the flag only picks which family of
 * status values comes back. Any exception is rethrown as a CryptographicException that carries the
 * inner message.
 */
using System;

using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;


public class CertificateValidation
{
    public DigitalCertificateStatus VerifyDigitalCertificate(X509Certificate2 certificate, VerificationType verificationType)
    {
        try
        {
            if (verificationType == VerificationType.LocalTime)
            {
                // Both bounds are inclusive: a clock exactly equal to NotAfter or NotBefore still
                // gives TimeValid.
                if (DateTime.Now > certificate.NotAfter)
                    return DigitalCertificateStatus.NotTimeValid;

                else
                    if (DateTime.Now < certificate.NotBefore)
                        return DigitalCertificateStatus.NotTimeValid;
                    else
                        return DigitalCertificateStatus.TimeValid;
            }

            // OCSP or CRL verification: the chain is built up to a trusted root and the revocation status is checked online
            else return VerifyChainAndRevocation(certificate, verificationType == VerificationType.OCSP);
        }

        catch (Exception e) { throw new CryptographicException("Certificate validation error: " + e.Message); }
    }

    private static DigitalCertificateStatus VerifyChainAndRevocation(X509Certificate2 certificate, bool ocsp)
    {
        X509Chain chain = new X509Chain();
        chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
        chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;

        // Build returns true only when the chain has no error flags, so revocation was confirmed
        // for every element.
        if (chain.Build(certificate))
            return ocsp ? DigitalCertificateStatus.OCSPValid : DigitalCertificateStatus.CRLValid;

        bool unknown = false;
        // Revoked wins over unknown: the loop returns on the first Revoked flag, even after an
        // unknown flag has already been seen.
        foreach (X509ChainStatus status in chain.ChainStatus)
        {
            if (status.Status == X509ChainStatusFlags.Revoked)
                return ocsp ? DigitalCertificateStatus.OCSPRevoked : DigitalCertificateStatus.CRLRevoked;

            if (status.Status == X509ChainStatusFlags.RevocationStatusUnknown || status.Status == X509ChainStatusFlags.OfflineRevocation)
                unknown = true;
        }

        if (unknown)
            return ocsp ? DigitalCertificateStatus.OCSPUnknown : DigitalCertificateStatus.CRLNotFound;

        // Any other chain failure ends here, such as an untrusted root or an expired link.
        return ocsp ? DigitalCertificateStatus.OCSPError : DigitalCertificateStatus.CRLError;
    }
}
