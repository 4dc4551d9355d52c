#!/bin/sh
# Stands in for the unit's FTP server: Debian's pyftpdlib on 127.0.0.1 only, anonymous login
# with write access. Runs in the foreground; kill it by pid to stop it.
# Usage: ftpserver.sh [PORT] [ROOT]   (defaults: 2121, stubs/SentryUnit/data; ROOT/FTP and ROOT/LOG are created)
PORT="${1:-2121}"
ROOT="${2:-$(cd "$(dirname "$0")/.." && pwd)/SentryUnit/data}"
mkdir -p "$ROOT/FTP" "$ROOT/LOG" || exit 1
exec /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p "$PORT" -w -d "$ROOT"
