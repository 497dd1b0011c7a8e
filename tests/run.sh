#!/usr/bin/env bash
# Runs the built test assembly under Mono with xunit's console runner and prints "N passed, N failed".
set -u
cd "$(dirname "$0")"
. ./db.sh
pkgs=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$pkgs/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
mono "$runner" bin/Release/net48/Tests.dll -xml results.xml -noappdomain -parallel none
rc=$?
total=$(grep -o 'total="[0-9]*"' results.xml | head -1 | grep -o '[0-9]*')
failed=$(grep -o 'failed="[0-9]*"' results.xml | head -1 | grep -o '[0-9]*')
skipped=$(grep -o 'skipped="[0-9]*"' results.xml | head -1 | grep -o '[0-9]*')
echo "$(( ${total:-0} - ${failed:-0} - ${skipped:-0} )) passed, ${failed:-0} failed"
exit $rc
