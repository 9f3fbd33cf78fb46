#!/bin/bash
# Runs one command with the app's servers stood in for by stubs/Services (built before): HTTPS_PROXY and SSL_CERT_FILE point at it.
dir=$(cd "$(dirname "$0")" && pwd)
tmp=$(mktemp -d)
dotnet "$dir/Services/bin/Debug/net10.0/Services.dll" "$tmp/ca.pem" "$tmp/port" &
pid=$!
trap 'kill $pid 2>/dev/null; wait $pid 2>/dev/null; rm -rf "$tmp"' EXIT
for i in $(seq 300); do
  [ -s "$tmp/port" ] && break
  kill -0 $pid 2>/dev/null || break
  sleep 0.1
done
[ -s "$tmp/port" ] || { echo "stubs/Services did not start" >&2; exit 1; }
export HTTPS_PROXY=http://127.0.0.1:$(cat "$tmp/port") SSL_CERT_FILE="$tmp/ca.pem"
"$@"
