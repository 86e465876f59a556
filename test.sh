#!/bin/bash
# Builds the game, its stand-ins and the tests, then runs the tests under Mono.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build tests/Game.Tests.csproj -c Release -nologo -v q
RESULTS=$(mktemp)
set +e
mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe tests/bin/Release/Game.Tests.dll -noshadow -xml "$RESULTS" "$@"
rc=$?
set -e
python3 - "$RESULTS" <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    a = ET.parse(sys.argv[1]).getroot().find("assembly")
    print(f"{a.get('passed')} passed, {a.get('failed')} failed, {a.get('skipped')} skipped")
except Exception as e:
    print("no test results:", e)
PY
rm -f "$RESULTS"
exit $rc
