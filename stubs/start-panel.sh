#!/bin/bash
# Starts the alarm panel's stand-in (stubs/Panel) on one end of a socat pseudo serial pair and
# prints the port the program should open.
#   stubs/start-panel.sh [APP_LINK [PANEL_LINK [FIRMWARE_FILE]]]
#   defaults: /dev/ttyUSB50 (listed by Mono's SerialPort.GetPortNames), /tmp/panel-<app link name>,
#   $PANEL_FLASH or /tmp/panel-flash.bin (where the stand-in writes what the firmware loader sent).
# Stays in the foreground until SIGINT/SIGTERM (Ctrl+C, or `kill <pid>` from tests and scripts),
# then stops socat and the stand-in. Pass other link names to run several at once.
# Builds stubs/ptyshim.so (gcc) and the stand-in (dotnet build) if missing. The program must run with
# LD_PRELOAD=<repo>/stubs/ptyshim.so, or Mono's SerialPort cannot open the pseudo terminal.
here=$(cd "$(dirname "$0")" && pwd)
app=${1:-/dev/ttyUSB50}
dev=${2:-/tmp/panel-$(basename "$app")}
flash=${3:-${PANEL_FLASH:-/tmp/panel-flash.bin}}
exe=$here/Panel/bin/Debug/net48/Panel.exe
[ -f "$here/ptyshim.so" ] || gcc -shared -fPIC -o "$here/ptyshim.so" "$here/ptyshim.c" -ldl || exit 1
[ -f "$exe" ] || dotnet build -nologo -v q "$here/Panel/Panel.csproj" >&2 || exit 1
socat pty,raw,echo=0,link="$app" pty,raw,echo=0,link="$dev" &
socat_pid=$!
trap 'kill $panel_pid $socat_pid 2>/dev/null; exit 0' INT TERM
for i in $(seq 50); do [ -e "$app" ] && [ -e "$dev" ] && break; sleep 0.1; done
mono "$exe" "$dev" "$flash" &
panel_pid=$!
echo "Port for the program: $app"
wait $panel_pid
kill $socat_pid 2>/dev/null
