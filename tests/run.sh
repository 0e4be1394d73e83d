#!/usr/bin/env bash
# Builds the program and its tests, prepares MariaDB and the pty shim, runs the tests under Mono and Xvfb and
# prints "N passed, N failed". The program keeps one main window's state in statics (the sensor list, the serial
# terminal, the workers), as one process runs one window; so each test class runs in a process of its own. The
# update check of each main window the tests open goes to a closed local port.
set -uo pipefail
cd "$(dirname "$0")/.."
root=$PWD
mkdir -p .cache
# Mono's file dialogs open on the desktop folder when they have no folder of their own, and stop on a message box
# when it is missing.
mkdir -p "$HOME/Desktop"
[ -f .cache/libptyshim.so ] || gcc -shared -fPIC -O2 -o .cache/libptyshim.so stubs/usb-sink/ptyshim.c -ldl || exit 1
bash stubs/mariadb/setup.sh || exit 1
dotnet build -c Release tests/BrimeDex.Tests/BrimeDex.Tests.csproj -nologo -v q || exit 1
results=tests/BrimeDex.Tests/TestResults
rm -rf "$results"
rc=0
for class in $(grep -ho 'public class [A-Za-z]*Tests\b' tests/BrimeDex.Tests/*.cs | awk '{print $3}' | sort); do
  http_proxy=http://127.0.0.1:9 no_proxy=127.0.0.1,localhost \
    MONO_IOMAP=all LANG=C LD_PRELOAD="$root/.cache/libptyshim.so" timeout 240 xvfb-run -a -s "-screen 0 1280x1024x24" \
    dotnet test tests/BrimeDex.Tests/BrimeDex.Tests.csproj -c Release --no-build -nologo \
    --filter "FullyQualifiedName~BrimeDex.Tests.$class." --logger "trx;LogFileName=$class.trx" || rc=1
  [ -f "$results/$class.trx" ] || { echo "$class: no results"; rc=1; }
done
passed=0; failed=0
for trx in "$results"/*.trx; do
  [ -f "$trx" ] || continue
  p=$(grep -o '<Counters [^>]*' "$trx" | grep -o ' passed="[0-9]*"' | tr -dc 0-9)
  f=$(grep -o '<Counters [^>]*' "$trx" | grep -o ' failed="[0-9]*"' | tr -dc 0-9)
  passed=$((passed + ${p:-0})); failed=$((failed + ${f:-0}))
done
[ "$passed" -gt 0 ] || rc=1
echo "$passed passed, $failed failed"
exit $rc
