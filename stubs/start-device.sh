#!/bin/bash
# Starts the instrument stand-in (stubs/Device) behind socat, so it answers on a pty link like a serial port.
# Usage: start-device.sh [device number] [more Device.exe args, e.g. --set 0003=001F]
# Env: DEVICE_LINK (default /dev/ttyUSB0), DEVICE_CONFIG (Debug or Release; default: whichever is built, Debug first).
LINK="${DEVICE_LINK:-/dev/ttyUSB0}"
HERE="$(cd "$(dirname "$0")" && pwd)"
DIR=""
for c in ${DEVICE_CONFIG:-Debug Release}; do
  if [ -f "$HERE/Device/bin/$c/net48/Device.exe" ]; then DIR="$HERE/Device/bin/$c/net48"; break; fi
done
[ -n "$DIR" ] || { echo "Device.exe not built: cd $HERE/Device && dotnet build" >&2; exit 1; }
NUM="${1:-0}"
[ $# -gt 0 ] && shift
exec socat PTY,link="$LINK",raw,echo=0 EXEC:"mono $DIR/Device.exe $NUM${*:+ $*}"
