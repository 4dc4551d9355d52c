#!/bin/sh
# Stands in for a serial cable: a socat pseudo-terminal pair. One end is /dev/ttyUSB_COM<n>
# (Mono lists /dev/ttyUSB* as ports; names with "COM" count as serial), the other end is
# <other-end-path> for a device stand-in. Runs in the foreground; kill it by pid to end the line.
# Usage: line.sh <n> <other-end-path>   (creating the /dev link needs root)
[ $# -eq 2 ] || { echo "usage: $0 <n> <other-end-path>" >&2; exit 2; }
exec socat pty,raw,echo=0,link=/dev/ttyUSB_COM"$1" pty,raw,echo=0,link="$2"
