#!/usr/bin/env python3
"""Stand-in for a time-stamp server (RFC 3161), which can't be had here.

Answers time-stamp requests on 127.0.0.1 over HTTP with `openssl ts -reply`, signed by a
TSA certificate that it makes for itself at start (no key is kept in the repository).
Usage: python3 stubs/tsa/tsa_server.py [port]   (default 8092; TsaUrl = http://127.0.0.1:8092/)
"""
import http.server
import os
import subprocess
import sys
import tempfile

CONFIG = """
[ tsa ]
default_tsa = tsa_config1
[ tsa_config1 ]
dir = {dir}
serial = $dir/tsaserial
crypto_device = builtin
signer_cert = $dir/tsa.crt
certs = $dir/tsa.crt
signer_key = $dir/tsa.key
signer_digest = sha256
default_policy = 1.2.3.4.1
digests = sha1, sha256, sha384, sha512
accuracy = secs:1
ordering = yes
tsa_name = yes
ess_cert_id_chain = no
ess_cert_id_alg = sha1
"""


def make_tsa(work):
    with open(os.path.join(work, "tsa.cnf"), "w") as f:
        f.write(CONFIG.format(dir=work))
    with open(os.path.join(work, "tsaserial"), "w") as f:
        f.write("01\n")
    subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "3650",
                    "-keyout", os.path.join(work, "tsa.key"), "-out", os.path.join(work, "tsa.crt"),
                    "-subj", "/C=CN/O=Test TSA/CN=Test TSA",
                    "-addext", "extendedKeyUsage=critical,timeStamping",
                    "-addext", "keyUsage=critical,digitalSignature"], check=True, capture_output=True)


class Handler(http.server.BaseHTTPRequestHandler):
    work = None

    def do_POST(self):
        query = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        with tempfile.TemporaryDirectory() as tmp:
            tsq, tsr = os.path.join(tmp, "req.tsq"), os.path.join(tmp, "resp.tsr")
            with open(tsq, "wb") as f:
                f.write(query)
            done = subprocess.run(["openssl", "ts", "-reply", "-config", os.path.join(self.work, "tsa.cnf"),
                                   "-queryfile", tsq, "-out", tsr], capture_output=True)
            if done.returncode != 0:
                self.send_error(400, "bad time-stamp request")
                return
            with open(tsr, "rb") as f:
                reply = f.read()
        self.send_response(200)
        self.send_header("Content-Type", "application/timestamp-reply")
        self.send_header("Content-Length", str(len(reply)))
        self.end_headers()
        self.wfile.write(reply)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8092
    Handler.work = tempfile.mkdtemp(prefix="tsa-")
    make_tsa(Handler.work)
    print("TSA stand-in on http://127.0.0.1:%d/ (certificate %s/tsa.crt)" % (port, Handler.work), flush=True)
    http.server.HTTPServer(("127.0.0.1", port), Handler).serve_forever()
