#!/usr/bin/env bash
# Builds everything and runs all tests under Mono (Windows Forms tests need an X display: xvfb-run).
set -e
cd "$(dirname "$0")"
dotnet build Sienna.sln -c Release
MONO_IOMAP=all xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
    tests/Sienna.Tests/bin/Release/net48/Sienna.Tests.dll -noappdomain -parallel none
