#!/usr/bin/env python3
"""Stand-in for the licence web service that 007 Defs.LicService calls. It ALWAYS REFUSES.

It is not the licence server and grants nothing: it speaks the SOAP 1.1 the client sends
(document/literal, wrapped, namespace http://www.welnevia.example/nswls.asmx), reads each request
and answers per operation. VerifyLicense and VerifyLicenseEx get a refusal (InvalidParameter when
a parameter is missing or empty, else InvalidCode, with no licence in the out values); LaunchTrial
gets a SOAP fault. It listens on 127.0.0.1 at the port given as the argument (0: a free one) and
prints the port it took on its first line of output.
Usage: python3 licserver.py [port]
"""
import sys
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

NS = "http://www.welnevia.example/nswls.asmx"
SOAP = "http://schemas.xmlsoap.org/soap/envelope/"
PARAMS = {
    "VerifyLicenseEx": ["licenseCode", "productCode", "productVersion", "licenseUser"],
    "VerifyLicense": ["licenseCode", "licenseUser"],
    "LaunchTrial": ["productCode", "productVersion", "licenseUser", "days"],
}


def envelope(body):
    return ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="%s"><soap:Body>%s'
            '</soap:Body></soap:Envelope>' % (SOAP, body))


def fault(code, text):
    return envelope("<soap:Fault><faultcode>soap:%s</faultcode><faultstring>%s</faultstring><detail/>"
                    "</soap:Fault>" % (code, text))


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def do_POST(self):
        request = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        action = self.headers.get("SOAPAction", "").strip('"')
        operation = action.rsplit("/", 1)[-1]
        try:
            call = ET.fromstring(request).find("{%s}Body" % SOAP)[0]
        except (ET.ParseError, TypeError, IndexError):
            call = None
        if operation not in PARAMS or call is None or call.tag != "{%s}%s" % (NS, operation):
            return self.answer(500, fault("Client", "Unknown operation or malformed request."))
        if operation == "LaunchTrial":
            return self.answer(500, fault("Server", "The licence server refuses to launch a trial."))
        values = [call.findtext("{%s}%s" % (NS, name)) for name in PARAMS[operation]]
        result = "InvalidParameter" if any(not v for v in values) else "InvalidCode"
        self.answer(200, envelope(
            '<%sResponse xmlns="%s"><%sResult>%s</%sResult><licenseType>LicenseStudent</licenseType>'
            '<licenseTotalCount>0</licenseTotalCount><licenseExpirationDate>0001-01-01T00:00:00'
            '</licenseExpirationDate></%sResponse>' % (operation, NS, operation, result, operation, operation)))

    def answer(self, status, text):
        data = text.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, format, *args):
        pass


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 0), Handler)
    print(server.server_address[1], flush=True)
    server.serve_forever()
