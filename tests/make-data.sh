#!/usr/bin/env bash
# Makes the tests' certificates in folder $1: the test authority JalleLin (its CRL served on
# 127.0.0.1:$2), signers with keys as PKCS#12 in the encryption Mono reads, an expired and a revoked
# signer, a recipient that is never installed, a TSA certificate, one without a CRL point and one
# of another issuer; old.crl, a list that expired before the revocation.
set -eu
out=$1; port=$2
rm -rf "$out"; mkdir -p "$out"; cd "$out"
mkdir db; touch db/index; echo 1000 > db/serial
cat > ca.cnf <<CNF
[ca]
default_ca = test
[test]
dir = .
database = db/index
serial = db/serial
new_certs_dir = db
default_md = sha256
policy = any
copy_extensions = none
default_crl_days = 30
[any]
commonName = supplied
organizationName = optional
emailAddress = optional
[user]
basicConstraints = CA:false
keyUsage = digitalSignature, nonRepudiation, keyEncipherment
crlDistributionPoints = URI:http://127.0.0.1:$port/ca.crl
[nocrl]
basicConstraints = CA:false
keyUsage = digitalSignature, nonRepudiation, keyEncipherment
[tsa]
basicConstraints = CA:false
keyUsage = digitalSignature, nonRepudiation
extendedKeyUsage = critical, timeStamping
CNF
# A key again until its private exponent is as long as its modulus and each prime, CRT exponent
# and coefficient half as long: Mono's store does not join a key with a shorter one to its
# certificate.
key() {
  until openssl genrsa -out $1 2048 2>/dev/null && openssl rsa -in $1 -text -noout | awk '/^[a-zA-Z]/ { s = $1; next }
    { gsub(/[ :]/, ""); h[s] = h[s] $0 } END { m = h["modulus:"]; sub(/^00/, "", m); for (s in h) { v = h[s]; sub(/^00/, "", v)
    if (s != "modulus:" && length(v) != (s == "privateExponent:" ? length(m) : length(m) / 2)) exit 1 } }'; do :; done
}
key ca.key
openssl req -x509 -new -key ca.key -out ca.crt -subj "/CN=JalleLin" -days 3650 2>/dev/null
make() { # name subject extensions [start end]
  key $1.key
  openssl req -new -key $1.key -out $1.csr -subj "$2" 2>/dev/null
  if [ $# -gt 3 ]; then dates="-startdate $4 -enddate $5"; else dates="-days 365"; fi
  openssl ca -batch -config ca.cnf -cert ca.crt -keyfile ca.key -extensions $3 $dates -in $1.csr -out $1.crt -notext 2>/dev/null
  openssl pkcs12 -export -in $1.crt -inkey $1.key -out $1.pfx -passout pass:test -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1
}
make signer "/CN=Ion Popescu/O=Firma Test SRL" user
make second "/CN=Maria Ionescu/emailAddress=maria@example.ro" user
make expired "/CN=Vasile Expirat" user 20200101000000Z 20210101000000Z
make revoked "/CN=Dan Revocat" user
make stranger "/CN=Nimeni Instalat" user
make nocrl "/CN=Fara CRL" nocrl
make tsa "/CN=TSA Test" tsa
key other.key
openssl req -x509 -new -key other.key -out other.crt -subj "/CN=Alt Emitent" -days 365 2>/dev/null
openssl pkcs12 -export -in other.crt -inkey other.key -out other.pfx -passout pass:test -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1
openssl ca -batch -config ca.cnf -cert ca.crt -keyfile ca.key -gencrl -crl_lastupdate 20250101000000Z -crl_nextupdate 20250201000000Z -out old.crl.pem 2>/dev/null
openssl crl -in old.crl.pem -outform DER -out old.crl
openssl ca -batch -config ca.cnf -cert ca.crt -keyfile ca.key -revoke revoked.crt 2>/dev/null
openssl ca -batch -config ca.cnf -cert ca.crt -keyfile ca.key -gencrl -out ca.crl.pem 2>/dev/null
openssl crl -in ca.crl.pem -outform DER -out ca.crl
