#!/bin/bash
# Builds Twitteroo and starts it with the stand-ins of stubs/: server.py, for
# Twitter and the URL-shortening service, reached through http_proxy, and the
# user32.dll stand-in (user32.c) that the build puts beside Twitteroo.exe.
# The server gets the API key that the program's RurlApiKey setting holds, and
# the certificate of stubs/certificate.sh for the https:// requests.
set -e
cd "$(dirname "$0")/.."
xbuild /nologo /verbosity:quiet Twitteroo.csproj
bash stubs/certificate.sh
PORT=${STUB_PORT:-8765}
python3 stubs/server.py "$PORT" twitteroo-api-key bin/stubs/server.pem bin/stubs/server.key &
SERVER=$!
trap 'kill $SERVER' EXIT
sleep 1
http_proxy=http://127.0.0.1:$PORT/ mono bin/Debug/Twitteroo.exe
