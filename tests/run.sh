#!/usr/bin/env bash
# Builds the program and its tests, then runs the tests under Mono on a virtual display.
# Run from the checkout: bash tests/run.sh
set -e
cd "$(dirname "$0")"
dotnet build -c Release -o out/ ProgrammingLanguagesConverter.Tests.csproj
cd out
xvfb-run -a timeout 600 mono xunit.console.exe ProgrammingLanguagesConverter.Tests.dll -noshadow -parallel none -xml results.xml
