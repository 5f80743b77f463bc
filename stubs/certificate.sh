#!/bin/bash
# Makes, once, the TLS certificate of the stand-in server (stubs/server.py) for
# twitter.com and urlshortener.example, in bin/stubs/, and has Mono trust it for
# this HOME, so that the program's https:// requests reach the stand-in through
# the http_proxy tunnel with their certificate and host checks as they are.
set -e
cd "$(dirname "$0")/.."
mkdir -p bin/stubs
[ -f bin/stubs/server.pem ] || openssl req -x509 -newkey rsa:2048 -nodes -days 3650 \
  -subj "/CN=Twitteroo stand-in" -addext "subjectAltName=DNS:twitter.com,DNS:urlshortener.example" \
  -keyout bin/stubs/server.key -out bin/stubs/server.pem 2>/dev/null
cert-sync --quiet --user bin/stubs/server.pem
