#!/usr/bin/env bash
# Starts the program against the meter stand-in (stubs/Meter) on a socat pty pair.
# Usage: bash start.sh ["VERSION REPLY"] [RECORDS FILE]   defaults: "8C 01" and stubs/records.txt
set -e
dir=$(cd "$(dirname "$0")" && pwd)
version=${1:-8C 01}
records=$(realpath "${2:-$dir/stubs/records.txt}")
dotnet build "$dir/src" -nologo -v q
dotnet build "$dir/stubs/Meter" -nologo -v q
tmp=$(mktemp -d)
gcc -shared -fPIC -o "$tmp/ptyline.so" "$dir/stubs/ptyline.c" -ldl
socat pty,raw,echo=0,link="$tmp/ttyCH340" pty,raw,echo=0,link="$tmp/ttyMeter" &
socat_pid=$!
trap 'kill $meter_pid $socat_pid 2>/dev/null; rm -rf "$tmp"' EXIT
while [ ! -e "$tmp/ttyMeter" ]; do sleep 0.1; done
mono "$dir/stubs/Meter/bin/Debug/net48/Meter.exe" "$tmp/ttyMeter" "$version" "$records" &
meter_pid=$!
PNP_ENTITIES="USB-SERIAL CH340 ($tmp/ttyCH340)" LD_PRELOAD="$tmp/ptyline.so" MONO_IOMAP=all \
    mono "$dir/src/bin/Debug/net48/RALNEVAN.exe"
