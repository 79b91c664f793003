#!/usr/bin/env python3
"""Stand-in for the cross-promotion banner server (banner_server.php and the banner images).

The game reaches it through an HTTP proxy setting (http_proxy=http://127.0.0.1:PORT), so the URLs it names stay as
written. banner_server.php with accion=impresion answers the first banner of this server's own list whose id is not
in `seen`, or codigo 0 when none is left; accion=click records the click; images/banners/bannerN.png is the banner.
Usage: python3 banner_server.py [PORT]   (default 8088)
"""
import json
import struct
import sys
import zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

BANNERS = [
    {"id_banner": "1", "titulo": "Tennis Tour", "descripcion": "Serve and volley on every surface of the world."},
    {"id_banner": "2", "titulo": "Basket Stars", "descripcion": "Three-point contests against the best."},
]
clicks = []


def png(width, height, rgb):
    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data))
    rows = (b"\x00" + bytes(rgb) * width) * height
    header = struct.pack(">IIBBBBB", width, height, 8, 2, 0, 0, 0)
    return b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", header) + chunk(b"IDAT", zlib.compress(rows)) + chunk(b"IEND", b"")


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        query = {key: values[0] for key, values in parse_qs(url.query).items()}
        ids = [banner["id_banner"] for banner in BANNERS]
        if url.path.endswith("/banner_server.php"):
            if query.get("accion") == "click":
                clicks.append(query.get("id_banner"))
                print("click", query.get("id_banner"), "clicks", clicks, flush=True)
                answer = {"codigo": 1}
            else:
                seen = query.get("seen", "").split(",")
                offer = next((banner for banner in BANNERS if banner["id_banner"] not in seen), None)
                answer = dict(offer, codigo=1) if offer else {"codigo": 0}
            self.answer("application/json", json.dumps(answer).encode())
        elif url.path.startswith("/images/banners/banner") and url.path[22:-4] in ids:
            self.answer("image/png", png(300, 100, (40, 120, 200)))
        else:
            self.send_error(404)

    def answer(self, kind, body):
        self.send_response(200)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8088
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    print("banner server on port", port, flush=True)
    server.serve_forever()
