#!/usr/bin/env python3
"""Stand-in for an RFC 3161 time-stamping authority, which can't be had here.

  tsa.py PORT CERT KEY [USER PASSWORD]

Listens on 127.0.0.1:PORT only and answers POSTs of application/timestamp-query with a real
timestamp response, signed by CERT and KEY through `openssl ts -reply` (the certificate included
when the request asks, the nonce echoed, the requested policy or its own). Started with USER and
PASSWORD it refuses, with 401, a request without those Basic credentials. Request lines in proxy
form ("POST http://host/path HTTP/1.1") are taken too, so that fixed addresses reach it through
http_proxy.
"""
import base64, os, re, subprocess, sys, tempfile
from http.server import BaseHTTPRequestHandler, HTTPServer

port, cert, key = int(sys.argv[1]), os.path.abspath(sys.argv[2]), os.path.abspath(sys.argv[3])
credentials = 'Basic ' + base64.b64encode(f'{sys.argv[4]}:{sys.argv[5]}'.encode()).decode() if len(sys.argv) > 5 else None
work = tempfile.mkdtemp(prefix='tsa')
OWN_POLICY = '1.3.6.1.4.1.601.10.3.1'

CONFIG = """[tsa]
default_tsa = tsa_config
[tsa_config]
serial = {work}/serial
crypto_device = builtin
signer_cert = {cert}
signer_key = {key}
signer_digest = sha256
default_policy = {own}
other_policies = {policy}
digests = sha1, sha256, sha384, sha512, md5
accuracy = secs:1, millisecs:500, microsecs:100
ordering = yes
tsa_name = yes
ess_cert_id_chain = no
"""

class Handler(BaseHTTPRequestHandler):
    def answer(self, code, body=b'', kind='text/plain'):
        self.send_response(code)
        self.send_header('Content-Type', kind)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_POST(self):
        query = self.rfile.read(int(self.headers.get('Content-Length', 0)))
        if credentials and self.headers.get('Authorization') != credentials:
            return self.answer(401, b'authentication required')
        if self.headers.get('Content-Type') != 'application/timestamp-query':
            return self.answer(400, b'expected application/timestamp-query')
        with open(f'{work}/query.tsq', 'wb') as f:
            f.write(query)
        text = subprocess.run(['openssl', 'ts', '-query', '-in', f'{work}/query.tsq', '-text'], capture_output=True, text=True).stdout
        policy = re.search(r'Policy OID: ([0-9.]+)', text)
        with open(f'{work}/tsa.cnf', 'w') as f:
            f.write(CONFIG.format(work=work, cert=cert, key=key, own=OWN_POLICY, policy=policy.group(1) if policy else OWN_POLICY))
        reply = subprocess.run(['openssl', 'ts', '-reply', '-config', f'{work}/tsa.cnf', '-queryfile', f'{work}/query.tsq',
                                '-out', f'{work}/reply.tsr'], capture_output=True)
        if reply.returncode != 0:
            return self.answer(500, reply.stderr)
        with open(f'{work}/reply.tsr', 'rb') as f:
            self.answer(200, f.read(), 'application/timestamp-reply')

with open(f'{work}/serial', 'w') as f:
    f.write('01\n')
HTTPServer(('127.0.0.1', port), Handler).serve_forever()
