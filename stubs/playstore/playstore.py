"""Stand-in for the app store's listing page: answers every listing address on 127.0.0.1 with a page
that gives the version it was started with after "Current Version".

Usage: python3 playstore.py PORT VERSION
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer

port, version = int(sys.argv[1]), sys.argv[2]


class Listing(BaseHTTPRequestHandler):
    def do_GET(self):
        page = f"<html><body><div>Current Version</div><span>{version}</span></body></html>".encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/html")
        self.send_header("Content-Length", str(len(page)))
        self.end_headers()
        self.wfile.write(page)


HTTPServer(("127.0.0.1", port), Listing).serve_forever()
