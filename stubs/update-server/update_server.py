#!/usr/bin/env python3
"""Local stand-in for the vendor's update server (http://updates.example/Software/BrimeDex/ and
http://www.vendor.example/Software/BrimeDex/), written for this program from its update check
(UpdateMe.update.getUpdateInfo / installUpdateNow, see stubs/UpdateMe/UpdateMe.cs).

It serves, on 127.0.0.1 only, the files of its folder files/ (UM.txt, the update manifest) and
src/QuantityBank.xml of this repository when that file exists. A request is answered with the file
named by the last part of its path, whatever the host and folder, so it works both for plain
requests (GET /Software/BrimeDex/UM.txt) and for the proxy-style requests Mono's WebClient sends
when http_proxy points here (GET http://updates.example/Software/BrimeDex/UM.txt HTTP/1.1).

Usage: update_server.py [port] [folder]    (defaults: 8765 and files/ beside this script)
Then start the program with http_proxy=http://127.0.0.1:<port>.
"""
import os
import posixpath
import sys
import urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

HERE = os.path.dirname(os.path.abspath(__file__))
REPO_QUANTITY_BANK = os.path.normpath(os.path.join(HERE, "..", "..", "src", "QuantityBank.xml"))


class UpdateHandler(BaseHTTPRequestHandler):
    folder = os.path.join(HERE, "files")

    def find_file(self):
        """Local path of the file the request names, or None."""
        path = urllib.parse.urlsplit(self.path).path
        name = posixpath.basename(urllib.parse.unquote(path))
        if not name or name.startswith("."):
            return None
        candidate = os.path.join(self.folder, name)
        if os.path.isfile(candidate):
            return candidate
        if name == "QuantityBank.xml" and os.path.isfile(REPO_QUANTITY_BANK):
            return REPO_QUANTITY_BANK
        return None

    def answer(self, with_body):
        local = self.find_file()
        if local is None:
            self.send_error(404, "File not found")
            return
        with open(local, "rb") as f:
            data = f.read()
        self.send_response(200)
        if local.endswith(".xml"):
            self.send_header("Content-Type", "text/xml")
        elif local.endswith(".txt"):
            self.send_header("Content-Type", "text/plain")
        else:
            self.send_header("Content-Type", "application/octet-stream")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        if with_body:
            self.wfile.write(data)

    def do_GET(self):
        self.answer(True)

    def do_HEAD(self):
        self.answer(False)


def main():
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8765
    if len(sys.argv) > 2:
        UpdateHandler.folder = os.path.abspath(sys.argv[2])
    server = ThreadingHTTPServer(("127.0.0.1", port), UpdateHandler)
    print("update server on http://127.0.0.1:%d/ serving %s" % (port, UpdateHandler.folder), flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass
    finally:
        server.server_close()


if __name__ == "__main__":
    main()
