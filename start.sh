#!/usr/bin/env bash
# Builds, starts the BSS platform stand-in on this machine and opens PowerShell with the module imported.
# The stand-in ends when PowerShell exits. BSS_URL sets its address (default http://127.0.0.1:5080).
set -euo pipefail
here="$PWD"
cd "$(dirname "$0")"
url="${BSS_URL:-http://127.0.0.1:5080}"
dotnet tool restore
dotnet build BackEnd.sln -nologo -v q
dotnet run --no-build --project stubs/BssPlatform -- --urls "$url" > stubs/BssPlatform/bin/stand-in.log 2>&1 &
stub=$!
trap 'kill $stub 2>/dev/null; pkill -f "BssPlatform.*--urls $url" 2>/dev/null || true' EXIT
hostport="${url#*://}"; host="${hostport%%:*}"; port="${hostport##*:}"; port="${port%%/*}"
for _ in $(seq 100); do (echo > "/dev/tcp/$host/$port") 2>/dev/null && break; sleep 0.2; done
echo "BSS platform stand-in at $url (log: stubs/BssPlatform/bin/stand-in.log)"
dotnet pwsh -NoLogo -NoExit -WorkingDirectory "$here" -Command "Import-Module '$PWD/002_PowerShell/src/bin/Debug/net10.0/syvivio.Platform.API.SDK.PowerShell.psd1'"
