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
# The account server stand-in (stubs/AccountServer), on the port of the client's AppConfig:ServerPageName,
# with a temporary accounts folder; started only when nothing listens there, stopped at the end.
port="$(sed -n 's#.*<ServerPageName>http://127\.0\.0\.1:\([0-9]*\)/.*#\1#p' 003_Dalvonia/Res/Features.xml)"
port="${port:-8080}"
listening() { (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; }
server_pid=""
if ! listening; then
    accounts="$(mktemp -d)"
    mono stubs/AccountServer/bin/Debug/net48/AccountServer.exe "$accounts" "$port" >"$accounts/server.log" 2>&1 &
    server_pid=$!
    for _ in $(seq 50); do listening && break; sleep 0.2; done
fi
trap 'if [ -n "$server_pid" ]; then kill "$server_pid" 2>/dev/null || true; fi' EXIT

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
