#!/usr/bin/env python3
# Stand-in for the game's file server (the host in wUpdate's SERVER_VERSION_URL and SERVER_LIST_URL):
# serves the files of a folder over HTTP on 127.0.0.1:41401 only. The game reaches it as its HTTP proxy
# (http_proxy=http://127.0.0.1:41401), so a request line may carry the absolute URL
# (GET http://updates.example:41401/FileServer/ver/ver); the path is taken from it, the host ignored.
#   python3 stubs/update-server/server.py FOLDER
# FOLDER holds FileServer/ver/ver, FileServer/ver/List.txt (lines url|folder/|file) and the files listed.
import sys
from functools import partial
from http.server import SimpleHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit


class Handler(SimpleHTTPRequestHandler):
    def translate_path(self, path):
        return super().translate_path(urlsplit(path).path)


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", 41401), partial(Handler, directory=sys.argv[1]))
    print("Serving " + sys.argv[1] + " on 127.0.0.1:41401", flush=True)
    server.serve_forever()
