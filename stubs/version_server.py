#!/usr/bin/env python3
"""Stand-in for the vendor's version server, used by Help > Check for New Version.

This is not the vendor's service. It answers any GET whose path ends in /VersionInfo.aspx
with the version history kept beside it in VersionInfo.xml, and 404 to anything else.
Start BririTor Monitor with http_proxy=http://127.0.0.1:PORT so its request comes here.

Usage: python3 stubs/version_server.py [PORT]    (PORT defaults to 18080)
"""
import http.server
import os
import sys

HISTORY = os.path.join(os.path.dirname(os.path.abspath(__file__)), 'VersionInfo.xml')


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        if not self.path.split('?')[0].endswith('/VersionInfo.aspx'):
            self.send_error(404)
            return
        with open(HISTORY, 'rb') as history:
            body = history.read()
        self.send_response(200)
        self.send_header('Content-Type', 'text/xml; charset=utf-8')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == '__main__':
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 18080
    http.server.HTTPServer(('127.0.0.1', port), Handler).serve_forever()
