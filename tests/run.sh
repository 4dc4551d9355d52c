#!/usr/bin/env bash
# Builds the solution and runs the whole test suite under Mono, inside a virtual display, with
# the serial-line preload library and the Notepad stand-in in place.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build ValsaVex.sln
stubs/serial/build.sh
runner=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
xvfb-run -a env LD_PRELOAD="$PWD/stubs/serial/modemlines.so" PATH="$PWD/stubs/bin:$PATH" \
    mono "$runner" tests/bin/Debug/Tests.dll "$@"
