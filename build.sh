#!/usr/bin/env bash
# Builds everything and runs all tests; ends with a line "N passed, N failed".
set -eu
cd "$(dirname "$0")"
dotnet build WifiManager.slnx -c Release -nologo -v quiet
packages="${NUGET_PACKAGES:-$HOME/.nuget/packages}"
home=$(mktemp -d)
log=$(mktemp)
set +e
(cd tests/bin/Release/net48 && HOME="$home" xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" Tests.dll -parallel none -noshadow) 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
set -e
rm -rf "$home"
summary=$(grep -E "Total: [0-9]+" "$log" | tail -n 1)
rm -f "$log"
total=$(echo "$summary" | sed -E 's/.*Total: ([0-9]+).*/\1/')
errors=$(echo "$summary" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
failed=$(echo "$summary" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
skipped=$(echo "$summary" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
[ -n "$summary" ] || { echo "0 passed, 1 failed"; exit 1; }
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
exit "$rc"
