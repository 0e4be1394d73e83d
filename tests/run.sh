#!/usr/bin/env bash
# Builds the program and its tests, prepares MariaDB and the pty shim, runs the tests under Mono and Xvfb (the
# update check of each main window the tests open goes to a closed local port) and
# prints "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")/.."
root=$PWD
mkdir -p .cache
[ -f .cache/libptyshim.so ] || gcc -shared -fPIC -O2 -o .cache/libptyshim.so stubs/usb-sink/ptyshim.c -ldl || exit 1
bash stubs/mariadb/setup.sh || exit 1
dotnet build -c Release tests/BrimeDex.Tests/BrimeDex.Tests.csproj -nologo -v q || exit 1
rm -rf tests/BrimeDex.Tests/TestResults
http_proxy=http://127.0.0.1:9 no_proxy=127.0.0.1,localhost \
  MONO_IOMAP=all LANG=C LD_PRELOAD="$root/.cache/libptyshim.so" xvfb-run -a -s "-screen 0 1280x1024x24" \
  dotnet test tests/BrimeDex.Tests/BrimeDex.Tests.csproj -c Release --no-build -nologo \
  --logger "trx;LogFileName=results.trx"
rc=$?
trx=tests/BrimeDex.Tests/TestResults/results.trx
if [ -f "$trx" ]; then
  passed=$(grep -o '<Counters [^>]*' "$trx" | grep -o ' passed="[0-9]*"' | tr -dc 0-9)
  failed=$(grep -o '<Counters [^>]*' "$trx" | grep -o ' failed="[0-9]*"' | tr -dc 0-9)
  echo "${passed:-0} passed, ${failed:-0} failed"
else
  echo "0 passed, 1 failed"; rc=1
fi
exit $rc
