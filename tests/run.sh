#!/usr/bin/env bash
# Builds the program, the unit's stand-in and the tests, then runs the tests. The windows need an X
# display (DISPLAY), the serial line needs socat, and Mono's SerialPort opens the pseudo-terminals
# only with the preloaded library from stubs/.
set -e
cd "$(dirname "$0")/.."
dotnet build tests/GPRS_Utility.Tests.csproj
LD_PRELOAD="$PWD/stubs/bin/Debug/net48/libptyioctl.so" dotnet test tests/GPRS_Utility.Tests.csproj --no-build
