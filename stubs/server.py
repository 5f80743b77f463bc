#!/usr/bin/env python3
"""Stand-in for two services that can't be reached here: the Twitter API
(https://twitter.com/statuses/...) and the URL-shortening service that RurlLib
posts to (https://urlshortener.example/api/).

The program reaches it through the http_proxy environment variable, so its code
keeps naming the real addresses: an https:// request opens a tunnel (CONNECT)
in which the server answers over TLS with the certificate it is given; the
APIs answer only there. Accounts come from accounts.json beside this file;
statuses and short URLs live in memory for as long as the server runs.

Usage: server.py PORT API_KEY CERTIFICATE KEY   (listens on 127.0.0.1)
"""
import base64
import json
import os
import ssl
import struct
import sys
import threading
import time
import zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit
from xml.sax.saxutils import escape

ACCOUNTS = json.load(open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "accounts.json")))
TIMELINE_LENGTH = 20
SHORT_BASE = "http://urlshortener.example/"
DIGITS = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ"

lock = threading.Lock()
statuses = []     # {"id", "account", "text", "time"}, oldest first
short_codes = {}  # long URL -> code


def relative_created_at(seconds):
    minutes = int(seconds // 60)
    if minutes < 1:
        return "less than a minute ago"
    if minutes < 2:
        return "about a minute ago"
    if minutes < 45:
        return "about %d minutes ago" % minutes
    if minutes < 90:
        return "about an hour ago"
    if minutes < 24 * 60:
        return "about %d hours ago" % round(minutes / 60.0)
    if minutes < 48 * 60:
        return "1 day ago"
    return "%d days ago" % (minutes // (24 * 60))


def placeholder_png(name, size=48):
    """A plain square in a colour of the name's own."""
    colour = bytes(zlib.crc32(name.encode()).to_bytes(4, "big")[:3])
    raw = b"".join(b"\0" + colour * size for _ in range(size))

    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data))

    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", size, size, 8, 2, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(raw)) + chunk(b"IEND", b""))


def short_code(number):
    code = ""
    while True:
        number, digit = divmod(number, len(DIGITS))
        code = DIGITS[digit] + code
        if number == 0:
            return code


class Handler(BaseHTTPRequestHandler):
    api_key = ""
    tls = None
    tunnelled = False

    def do_CONNECT(self):
        """Opens the tunnel of an https:// request, then answers the requests inside it over TLS."""
        self.send_response(200, "Connection established")
        self.end_headers()
        self.connection = self.tls.wrap_socket(self.connection, server_side=True)
        self.tunnelled = True
        self.rfile = self.connection.makefile("rb")
        self.wfile = self.connection.makefile("wb")
        self.close_connection = False
        while not self.close_connection:
            self.handle_one_request()

    def do_GET(self):
        self.route("GET")

    def do_POST(self):
        self.route("POST")

    def route(self, method):
        url = urlsplit(self.path)
        host = (url.hostname or self.headers.get("Host", "")).split(":")[0]
        routes = {
            ("twitter.com", "GET", "/statuses/friends_timeline.xml"): self.friends_timeline,
            ("twitter.com", "GET", "/statuses/public_timeline.xml"): self.public_timeline,
            ("twitter.com", "POST", "/statuses/update.xml"): self.update,
            ("urlshortener.example", "POST", "/api/"): self.shorten,
        }
        if (host, method, url.path) in routes and not self.tunnelled:
            self.reply(403, b"<hash><error>SSL is required</error></hash>")
        elif (host, method, url.path) in routes:
            routes[(host, method, url.path)]()
        elif host == "twitter.com" and method == "GET" and url.path.startswith("/profile_images/"):
            self.reply(200, placeholder_png(url.path), "image/png")
        else:
            self.reply(404, b"Not found", "text/plain")

    def reply(self, code, body, content_type="application/xml", headers=()):
        self.send_response(code)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        for name, value in headers:
            self.send_header(name, value)
        self.end_headers()
        self.wfile.write(body)

    def form(self):
        length = int(self.headers.get("Content-Length", 0))
        fields = parse_qs(self.rfile.read(length).decode("utf-8"), keep_blank_values=True)
        return {name: values[0] for name, values in fields.items()}

    def account(self):
        """The account of the request's Basic authentication, or None after answering 401."""
        auth = self.headers.get("Authorization", "")
        if auth.startswith("Basic "):
            name, _, password = base64.b64decode(auth[6:]).decode("utf-8").partition(":")
            for account in ACCOUNTS:
                if account["screen_name"] == name and account["password"] == password:
                    return account
        self.reply(401, b"<hash><error>Could not authenticate you.</error></hash>",
                   headers=[("WWW-Authenticate", 'Basic realm="Twitter API"')])
        return None

    def user_xml(self, status, now):
        account = status["account"]
        host = "http://twitter.com"
        return ("<user><id>%d</id><name>%s</name><screen_name>%s</screen_name><url>%s</url>"
                "<profile_image_url>%s/profile_images/%s.png</profile_image_url>"
                "<status><id>%d</id><text>%s</text><created_at>%s</created_at>"
                "<relative_created_at>%s</relative_created_at></status></user>") % (
            ACCOUNTS.index(account) + 1, escape(account["name"]), escape(account["screen_name"]),
            escape(account["url"]), host, account["screen_name"], status["id"], escape(status["text"]),
            time.strftime("%a %b %d %H:%M:%S +0000 %Y", time.gmtime(status["time"])),
            relative_created_at(now - status["time"]))

    def timeline(self, include):
        account = self.account()
        if account is None:
            return
        now = time.time()
        with lock:
            shown = [s for s in reversed(statuses) if include(account, s["account"])][:TIMELINE_LENGTH]
        body = '<?xml version="1.0" encoding="UTF-8"?>\n<users type="array">%s</users>' % "".join(
            self.user_xml(s, now) for s in shown)
        self.reply(200, body.encode("utf-8"))

    def friends_timeline(self):
        self.timeline(lambda me, author: author is me or author["screen_name"] in me["follows"])

    def public_timeline(self):
        self.timeline(lambda me, author: True)

    def update(self):
        account = self.account()
        if account is None:
            return
        with lock:
            status = {"id": len(statuses) + 1, "account": account,
                      "text": self.form().get("status", ""), "time": time.time()}
            statuses.append(status)
        body = '<?xml version="1.0" encoding="UTF-8"?>\n' + self.user_xml(status, time.time())
        self.reply(200, body.encode("utf-8"))

    def shorten(self):
        fields = self.form()
        long_url = fields.get("url", "")
        target = urlsplit(long_url)
        if fields.get("apikey") != self.api_key:
            error = "Invalid API key."
        elif target.scheme not in ("http", "https") or not target.netloc:
            error = "Invalid URL: %s" % long_url
        else:
            with lock:
                code = short_codes.setdefault(long_url, short_code(100000 + len(short_codes)))
            self.reply(200, ("<rurl><urls><url>%s</url></urls></rurl>" % escape(SHORT_BASE + code)).encode("utf-8"))
            return
        self.reply(200, ("<rurl><errors><error>%s</error></errors></rurl>" % escape(error)).encode("utf-8"))


if __name__ == "__main__":
    Handler.api_key = sys.argv[2]
    Handler.tls = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    Handler.tls.load_cert_chain(sys.argv[3], sys.argv[4])
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
