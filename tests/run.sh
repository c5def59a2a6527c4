#!/usr/bin/env bash
# Installs what the machine lacks (mono, Xvfb), builds the solution and runs every test under mono.
# Ends with the line "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")/.."

missing=()
command -v mono >/dev/null 2>&1 || missing+=(mono-complete)
command -v xvfb-run >/dev/null 2>&1 || missing+=(xvfb)
command -v xauth >/dev/null 2>&1 || missing+=(xauth)
if [ ${#missing[@]} -gt 0 ]; then
    export DEBIAN_FRONTEND=noninteractive
    apt-get update -qq
    apt-get install -y -qq "${missing[@]}" >/dev/null
fi

dotnet build Dalvonia.sln -nologo -v quiet
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
results="$(mktemp -d)/results.xml"
export MONO_IOMAP=all
set +e
xvfb-run -a mono "$runner" tests/Dalvonia.Tests/bin/Debug/net48/Dalvonia.Tests.dll -noshadow -xml "$results"
code=$?
set -e
python3 - "$results" <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    asm = ET.parse(sys.argv[1]).getroot().findall("assembly")
except Exception:
    asm = []
passed = sum(int(a.get("passed", 0)) for a in asm)
failed = sum(int(a.get("failed", 0)) + int(a.get("errors", 0)) for a in asm)
print("%d passed, %d failed" % (passed, failed))
PY
exit $code
