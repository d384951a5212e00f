#!/usr/bin/env bash
# Builds the program and its tests, runs them under Mono (inside Xvfb when there is no display)
# and ends with the line "N passed, N failed". Exits 1 when a test fails or none ran.
set -u
cd "$(dirname "$0")/.."
dotnet build tests/tests.csproj -v q -nologo || exit 1
packages=$(dotnet nuget locals global-packages -l | sed 's/^[^:]*: *//')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
result=$(mktemp)
wrap=()
[ -z "${DISPLAY:-}" ] && wrap=(xvfb-run -a -s "-screen 0 1400x900x24")
MONO_IOMAP=all "${wrap[@]}" mono "$runner" tests/bin/Debug/net48/tests.dll -noshadow -nologo -xml "$result"
read -r passed failed < <(grep -o '<assembly [^>]*>' "$result" \
  | sed -E 's/.* passed="([0-9]+)" failed="([0-9]+)".* errors="([0-9]+)".*/\1 \2 \3/' \
  | awk '{p+=$1; f+=$2+$3} END {print p+0, f+0}')
rm -f "$result"
echo "$passed passed, $failed failed"
[ "$passed" -gt 0 ] && [ "$failed" -eq 0 ]
