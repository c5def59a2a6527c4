#!/usr/bin/env bash
# Starts the backup client as a user would: builds it, starts the account server stand-in, and runs
# Dalvonia.exe (under Xvfb where there is no display). The client's data folder, with its backup
# destination Store/, is ~/.dalvonia unless DALVONIA_DATA_FOLDER_PATH names another.
set -euo pipefail
cd "$(dirname "$0")"
bash build.sh
# Without a browser opener (mono tries xdg-open, gnome-open, kfmclient) links go to the stand-in.
command -v xdg-open gnome-open kfmclient >/dev/null || export PATH="$PWD/stubs/Browser:$PATH"
export DALVONIA_DATA_FOLDER_PATH="${DALVONIA_DATA_FOLDER_PATH:-$HOME/.dalvonia}"
export MONO_IOMAP=all
mkdir -p "$DALVONIA_DATA_FOLDER_PATH"
server_pid="$(bash stubs/AccountServer/start-if-needed.sh "$DALVONIA_DATA_FOLDER_PATH/Accounts" "$DALVONIA_DATA_FOLDER_PATH/Store")"
trap 'if [ -n "$server_pid" ]; then kill "$server_pid" 2>/dev/null || true; fi' EXIT
if [ -n "${DISPLAY:-}" ]; then
    mono 003_Dalvonia/bin/Debug/net48/Dalvonia.exe "$@"
else
    xvfb-run -a mono 003_Dalvonia/bin/Debug/net48/Dalvonia.exe "$@"
fi
