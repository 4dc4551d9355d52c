#!/usr/bin/env bash
# Starts the stand-ins on this machine and then the program, passing it the switches given
# (default /ipaddress:127.0.0.1); stops the stand-ins when the program ends. Needs root (the
# serial links in /dev, the FTP server on port 21) and a display (or run it under xvfb-run).
#   unit stand-in: TCP 127.0.0.1:50000, UDP discovery 127.0.0.1:50001, its serial line on
#     /dev/ttyUSB_COM5 and the USB loopback self-test's line on /dev/ttyUSB_COM6
#   FTP server: 127.0.0.1:21 over the unit's data folder
#   Fluke meter: on the line COM7 in the program's folder (use /flukecom:com7), reading $FLUKE_VALUE
# The program's UDP discovery is pointed at 127.0.0.1 in its built configuration file.
set -euo pipefail
cd "$(dirname "$0")/.."
root=$PWD
run=/tmp/valsavex-run
mkdir -p "$run"
stubs/serial/build.sh
sed -i 's/value="255.255.255.255"/value="127.0.0.1"/' ValsaVex/bin/Debug/ValsaVex.exe.config
pids=()
trap 'kill "${pids[@]}" 2>/dev/null' EXIT
stubs/serial/line.sh 5 "$run/unit-serial" & pids+=($!)
stubs/serial/line.sh 6 "$run/unit-loopback" & pids+=($!)
socat pty,raw,echo=0,link="$run/COM7" pty,raw,echo=0,link="$run/fluke" & pids+=($!)
sleep 1
/usr/bin/python3 stubs/fluke/flukemeter.py "$run/fluke" --value "${FLUKE_VALUE:-1.234}" & pids+=($!)
stubs/ftp/ftpserver.sh 21 & pids+=($!)
mono stubs/SentryUnit/bin/Debug/SentryUnit.exe --serial "$run/unit-serial" --loopback "$run/unit-loopback" \
    ${UNIT_OPTIONS:-} & pids+=($!)
sleep 2
cd "$run"
PATH="$root/stubs/bin:$PATH" LD_PRELOAD="$root/stubs/serial/modemlines.so" MONO_IOMAP=all \
    mono "$root/ValsaVex/bin/Debug/ValsaVex.exe" "${@:-/ipaddress:127.0.0.1}"
