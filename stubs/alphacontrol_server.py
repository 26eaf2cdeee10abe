# Stand-in for the AlphaControl server: each line typed in is a pending command (its name, then
# its arguments); every GET hands the pending commands over once, as JSON.
import json, sys, threading
from http.server import BaseHTTPRequestHandler, HTTPServer

pending = []
lock = threading.Lock()


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        with lock:
            body = json.dumps(pending).encode()
            pending.clear()
        self.send_response(200)
        self.end_headers()
        self.wfile.write(body)


def read_commands():
    for line in sys.stdin:
        if line.split():
            with lock:
                pending.append(line.split())


threading.Thread(target=read_commands, daemon=True).start()
HTTPServer(("localhost", int(sys.argv[1]) if len(sys.argv) > 1 else 8080), Handler).serve_forever()
