# Stand-in for the vendor's download server: serves the folder given as the first argument
# at /tt/sd/ on 127.0.0.1. The program reaches it as its HTTP proxy, so a request line carries
# the whole URL and only its path is kept. Writes the port it listens on to the second argument.
import http.server
import os
import sys
import urllib.parse

root, portfile = sys.argv[1], sys.argv[2]


class Handler(http.server.SimpleHTTPRequestHandler):
    def send_head(self):
        if urllib.parse.urlsplit(self.path).path.startswith("/tt/sd/"):
            return super().send_head()
        self.send_error(404)
        return None

    def translate_path(self, path):
        path = urllib.parse.unquote(urllib.parse.urlsplit(path).path)
        return os.path.join(root, path[len("/tt/sd/"):])


server = http.server.ThreadingHTTPServer(("127.0.0.1", 0), Handler)
with open(portfile, "w") as f:
    f.write(str(server.server_address[1]))
server.serve_forever()
