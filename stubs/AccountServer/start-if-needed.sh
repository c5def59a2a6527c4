#!/usr/bin/env bash
# Starts the account server stand-in in the background, on the port of the client's AppConfig:ServerPageName,
# keeping its accounts in the folder given (and counting the files of the client's backup destination, when a
# second folder is given, as the used space), unless something already listens there. Prints its process id
# (nothing when it was already running).
set -euo pipefail
root="$(cd "$(dirname "$0")/../.." && pwd)"
accounts="$1"
port="$(sed -n 's#.*<ServerPageName>http://127\.0\.0\.1:\([0-9]*\)/.*#\1#p' "$root/003_Dalvonia/Res/Features.xml")"
port="${port:-8080}"
listening() { (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; }
if ! listening; then
    mkdir -p "$accounts"
    mono "$root/stubs/AccountServer/bin/Debug/net48/AccountServer.exe" "$accounts" "$port" ${2:+"$2"} >"$accounts/server.log" 2>&1 &
    echo $!
    for _ in $(seq 50); do listening && break; sleep 0.2; done
fi
