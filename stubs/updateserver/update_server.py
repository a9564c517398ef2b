#!/usr/bin/env python3
"""Stand-in for the product's update server, which can't be had here.

Answers the SOAP 1.1 (document/literal) operations of GetVersionWS, GetHelpFileWS and
ServerTimeWS on 127.0.0.1 from data.json beside it, and the time from its own clock.
Usage: python3 stubs/updateserver/update_server.py [port]   (default 8091)
"""
import datetime
import http.server
import json
import os
import sys
import xml.etree.ElementTree as ET
from xml.sax.saxutils import escape

SOAP = "http://schemas.xmlsoap.org/soap/envelope/"
DATA = os.path.join(os.path.dirname(os.path.abspath(__file__)), "data.json")


def answer(op, args):
    with open(DATA, encoding="utf-8") as f:
        data = json.load(f)
    if op == "GetTime":
        return datetime.datetime.now().strftime("%Y-%m-%d %H:%M:%S")
    if op == "GetHelpFile":
        return data["helpFiles"].get(args.get("proType"), "")
    entry = data["versions"].get(args.get("proType"))
    if entry is None:
        return []
    state = "已是最新版本" if args.get("code") == entry["version"] else "有新版本"
    return [entry["version"], entry["url"], state]


class Handler(http.server.BaseHTTPRequestHandler):
    def do_POST(self):
        action = self.headers.get("SOAPAction", "").strip('"')
        ns, op = action.rsplit("/", 1)[0] + "/", action.rsplit("/", 1)[1]
        body = ET.fromstring(self.rfile.read(int(self.headers.get("Content-Length", 0))))
        request = body.find("{%s}Body/{%s}%s" % (SOAP, ns, op))
        if request is None:
            self.send_error(400, "unknown operation")
            return
        args = {child.tag.split("}")[1]: child.text or "" for child in request}
        result = answer(op, args)
        if isinstance(result, list):
            inner = "".join("<string>%s</string>" % escape(s) for s in result)
        else:
            inner = escape(result)
        reply = ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="%s"><soap:Body>'
                 '<%sResponse xmlns="%s"><%sResult>%s</%sResult></%sResponse></soap:Body></soap:Envelope>'
                 % (SOAP, op, ns, op, inner, op, op)).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(reply)))
        self.end_headers()
        self.wfile.write(reply)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8091
    print("update server stand-in on http://127.0.0.1:%d/" % port, flush=True)
    http.server.HTTPServer(("127.0.0.1", port), Handler).serve_forever()
