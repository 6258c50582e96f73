#!/usr/bin/env bash
# Starts the unit's stand-in and the program, joined by a socat pseudo-terminal pair.
# Usage: bash start.sh [configuration file for the stand-in to start from]
set -e
CONFIG=${1:+$(realpath "$1")}
cd "$(dirname "$0")"
dotnet build src/GPRS_Utility.csproj
dotnet build stubs/UnitStub.csproj
LINE=$(mktemp -d)
socat pty,raw,echo=0,link="$LINE/unit" pty,raw,echo=0,link="$LINE/pc" &
SOCAT=$!
trap 'kill $UNIT $SOCAT 2>/dev/null; rm -rf "$LINE"' EXIT
while [ ! -e "$LINE/unit" ] || [ ! -e "$LINE/pc" ]; do sleep 0.1; done
export LD_PRELOAD="$PWD/stubs/bin/Debug/net48/libptyioctl.so"
mono stubs/bin/Debug/net48/UnitStub.exe "$LINE/unit" 1234 $CONFIG &
UNIT=$!
mono src/bin/Debug/net48/GPRS_Utility.exe "$LINE/pc"
