#!/usr/bin/env python3
"""Stand-in for the scheduler's update server, whose address can't be reached here.

Answers a GET of the version address's path with the version given on the command line, and 404
to any other path. The program reaches it as its HTTP proxy: http_proxy=http://127.0.0.1:PORT.
Usage: python3 update_server.py VERSION [PORT]   (PORT defaults to 8080)
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit

VERSION_PATH = "/radio-workstation/scheduler-version.php"


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        if urlsplit(self.path).path != VERSION_PATH:
            self.send_error(404)
            return
        body = sys.argv[1].encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


HTTPServer(("127.0.0.1", int(sys.argv[2]) if len(sys.argv) > 2 else 8080), Handler).serve_forever()
