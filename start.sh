#!/usr/bin/env bash
# Builds, starts the BSS platform stand-in on this machine and opens PowerShell with the module imported.
# The stand-in ends when PowerShell exits. BSS_URL sets its address (default http://127.0.0.1:5080).
set -euo pipefail
here="$PWD"
cd "$(dirname "$0")"
url="${BSS_URL:-http://127.0.0.1:5080}"
log=stubs/BssPlatform/bin/stand-in.log
dotnet tool restore
dotnet build BackEnd.sln -nologo -v q
dotnet stubs/BssPlatform/bin/Debug/net10.0/BssPlatform.dll --urls "$url" > "$log" 2>&1 &
stub=$!
trap 'kill $stub 2>/dev/null || true' EXIT
until grep -q "Now listening on" "$log"; do
    kill -0 $stub 2>/dev/null || { cat "$log" >&2; echo "The BSS platform stand-in did not start at $url." >&2; exit 1; }
    sleep 0.2
done
echo "BSS platform stand-in at $url (log: $log)"
quote() { printf "'%s'" "${1//\'/\'\'}"; }
# dotnet pwsh runs here, where its tool manifest is; pwsh then works in the caller's folder, as its process too
dotnet pwsh -NoLogo -NoExit -WorkingDirectory "$here" -Command "[System.IO.Directory]::SetCurrentDirectory($(quote "$here")); Import-Module $(quote "$PWD/002_PowerShell/src/bin/Debug/net10.0/syvivio.Platform.API.SDK.PowerShell.psd1")"
