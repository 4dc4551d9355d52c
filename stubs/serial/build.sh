#!/bin/sh
# Builds modemlines.so, the LD_PRELOAD library that stands in for a serial port's modem lines
# on a pseudo-terminal (see modemlines.c). Usage: stubs/serial/build.sh
set -e
cd "$(dirname "$0")"
gcc -shared -fPIC -O2 -Wall -o modemlines.so modemlines.c -ldl
