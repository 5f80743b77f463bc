#!/bin/bash
# Builds Twitteroo and its tests and runs them under Xvfb against the stand-ins
# of stubs/, with a throw-away HOME so that no test touches a user's settings.
set -e
cd "$(dirname "$0")/.."
xbuild /nologo /verbosity:quiet Twitteroo.Tests/Twitteroo.Tests.csproj
PORT=${STUB_PORT:-8766}
export HOME=$(mktemp -d) http_proxy=http://127.0.0.1:$PORT/
trap 'kill $SERVER; rm -rf "$HOME"' EXIT
bash stubs/certificate.sh
python3 stubs/server.py "$PORT" twitteroo-api-key bin/stubs/server.pem bin/stubs/server.key 2>/dev/null &
SERVER=$!
sleep 1
# Started from Twitteroo.exe's folder, as the program is, for Application.StartupPath.
ln -sf /usr/lib/nunit/nunit-console.exe bin/Debug/nunit-console.exe
run() { xvfb-run -a mono bin/Debug/nunit-console.exe -nologo -noshadow -noresult "$@" bin/Debug/Twitteroo.Tests.dll; }
# Application.Exit ends every message loop after it: its test runs on its own.
run -exclude=EndsTheProgram
run -include=EndsTheProgram
