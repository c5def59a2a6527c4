#!/usr/bin/env bash
# Installs what the machine lacks (Debian's mono-complete, xvfb, xauth; only when missing) and builds the solution.
set -euo pipefail
cd "$(dirname "$0")"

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
