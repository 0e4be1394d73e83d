#!/usr/bin/env bash
# Starts the program with what it talks to on this machine: MariaDB with the demo accounts, the update-server
# stand-in (the program's update URLs reach it through http_proxy), and the USB sink stand-in on a
# pseudo-terminal pair; the Serial Port tab opens the path printed below. Without a display it runs under Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
root=$PWD
mkdir -p .cache "$HOME/Desktop"   # Mono's file dialogs stop on a message box when the desktop folder is missing
dotnet build -c Release src/BrimeDex.csproj -nologo -v q
bash stubs/mariadb/setup.sh --demo
[ -f .cache/libptyshim.so ] || gcc -shared -fPIC -O2 -o .cache/libptyshim.so stubs/usb-sink/ptyshim.c -ldl
pids=()
trap 'kill "${pids[@]}" 2>/dev/null || true' EXIT
python3 stubs/update-server/update_server.py 8765 > .cache/update-server.log 2>&1 & pids+=($!)
python3 stubs/rainflow-server/rainflow_server.py 8766 > .cache/rainflow-server.log 2>&1 & pids+=($!)
socat pty,raw,echo=0,link="$root/.cache/ttySink" pty,raw,echo=0,link="$root/.cache/ttyUSB" & pids+=($!)
for i in $(seq 1 50); do [ -e .cache/ttySink ] && [ -e .cache/ttyUSB ] && break; sleep 0.1; done
python3 stubs/usb-sink/usb_sink.py "$root/.cache/ttySink" 2 > .cache/usb-sink.log 2>&1 & pids+=($!)
echo "USB sink stand-in on serial port: $(readlink -f .cache/ttyUSB)"
cd src/bin/Release/net48
export MONO_IOMAP=all LANG=C http_proxy=http://127.0.0.1:8765 no_proxy=127.0.0.1,localhost
export LD_PRELOAD="$root/.cache/libptyshim.so"
if [ -n "${DISPLAY:-}" ]; then mono BrimeDex.exe; else xvfb-run -a -s "-screen 0 1280x1024x24" mono BrimeDex.exe; fi
