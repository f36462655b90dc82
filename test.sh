#!/usr/bin/env bash
# Installs what is missing, builds the add-in, ResourceLibrary, the stand-ins, the example and the
# tests, and runs the tests under Mono and Xvfb. Ends with the line "N passed, N failed".
set -eu
cd "$(dirname "$0")"
need=""
for p in mono-devel libmono-system-web-services4.0-cil libmono-system-windows-forms4.0-cil xvfb xauth gcc; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi
dotnet build ArchivingAddin.slnx -m:1 -nologo -v:q
export MONO_IOMAP=all
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
rm -f bin/test-results.xml
status=0
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  bin/ArchivingAddin.Tests.dll -noshadow -xml bin/test-results.xml || status=$?
passed=$(grep -o ' passed="[0-9]*"' bin/test-results.xml 2>/dev/null | head -1 | tr -dc 0-9)
failed=$(grep -o ' failed="[0-9]*"' bin/test-results.xml 2>/dev/null | head -1 | tr -dc 0-9)
echo "${passed:-0} passed, ${failed:-1} failed"
[ "$status" -eq 0 ] && [ "${failed:-1}" -eq 0 ] && [ "${passed:-0}" -gt 0 ]
