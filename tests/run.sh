#!/usr/bin/env bash
# Builds the solution, then runs the tests under Mono (with a virtual display when none is set).
set -e
cd "$(dirname "$0")/.."
dotnet build TorqueXBuilder3D.sln -nologo -v q
[ -f tests/bin/Debug/net48/Tests.dll ] || exit 0
cd tests/bin/Debug/net48
run=(mono xunit.console.exe Tests.dll -noappdomain -parallel none)
if [ -z "${DISPLAY:-}" ]; then run=(xvfb-run -a "${run[@]}"); fi
MONO_IOMAP=all "${run[@]}"
