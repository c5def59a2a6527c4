#!/usr/bin/env bash
# Installs what the machine lacks and builds (build.sh), then runs every test under mono.
# Ends with the line "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")/.."

bash build.sh
# Without a browser opener (mono tries xdg-open, gnome-open, kfmclient) links go to the stand-in.
command -v xdg-open gnome-open kfmclient >/dev/null || export PATH="$PWD/stubs/Browser:$PATH"
# The account server stand-in, with a temporary accounts folder (the tests that write an account's
# file read its name), when nothing listens on its port.
export DALVONIA_TEST_ACCOUNTS="$(mktemp -d)"
server_pid="$(bash stubs/AccountServer/start-if-needed.sh "$DALVONIA_TEST_ACCOUNTS")"
trap 'if [ -n "$server_pid" ]; then kill "$server_pid" 2>/dev/null || true; fi' EXIT

runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
dir="$(mktemp -d)"
export MONO_IOMAP=all
# run N [xunit options]: the tests into $dir/resultsN.xml, their output into $dir/resultsN.log.
# Mono's libgdiplus can crash or hang while the finished runner frees its fonts at exit: once the
# results are written the runner gets 30 s to end, and the results decide. A run that has not
# written them after 20 minutes is stuck: mono prints where each thread waits (SIGQUIT), and the
# runner is stopped.
run() {
    local results="$dir/results$1.xml"
    shift
    setsid xvfb-run -a mono --debug "$runner" tests/Dalvonia.Tests/bin/Debug/net48/Dalvonia.Tests.dll -noshadow -verbose -xml "$results" "$@" > "${results%.xml}.log" 2>&1 &
    local runner_pid=$! grace=30 limit=1200
    while kill -0 "$runner_pid" 2>/dev/null; do
        if [ -s "$results" ]; then
            grace=$((grace - 1))
            if [ "$grace" -le 0 ]; then kill -9 -- "-$runner_pid" 2>/dev/null; fi
        fi
        limit=$((limit - 1))
        if [ "$limit" -eq 0 ]; then
            pkill -QUIT -s "$runner_pid" -f xunit.console.exe; sleep 10; kill -9 -- "-$runner_pid" 2>/dev/null
        fi
        sleep 1
    done
    wait "$runner_pid"
}
set +e
run 1
# After a stuck run the tests it did not finish run once more, in a runner of their own.
if grep -q "Full thread dump:" "$dir/results1.log"; then
    mapfile -t finished < <(sed -n 's/^ *\([^ (]*\).* \[FINISHED\].*/-nomethod\n\1/p' "$dir/results1.log")
    run 2 "${finished[@]}"
fi
set -e
python3 - "$dir" <<'PY'
import os, re, sys, xml.etree.ElementTree as ET
passed = failed = 0
ok = True
stuck = []
for n in "12":
    path = os.path.join(sys.argv[1], "results" + n)
    if not os.path.exists(path + ".log"):
        continue
    out = open(path + ".log", errors="replace").read()
    print("\n".join(l for l in out.splitlines() if not re.search(r"\[(STARTING|FINISHED)\]$|\[FINISHED\] Time", l)))
    try:
        asm = ET.parse(path + ".xml").getroot().findall("assembly")
    except Exception:
        asm = []
    passed += sum(int(a.get("passed", 0)) for a in asm)
    failed += sum(int(a.get("failed", 0)) + int(a.get("errors", 0)) for a in asm)
    if asm or "Full thread dump:" not in out:
        ok = ok and bool(asm)
        continue
    ok = ok and n == "1"
    # Stuck: the tests it finished count, and the tail that CI shows names the tests that never
    # ended and where the threads in the project's code wait.
    ends = set(re.findall(r"^\s+(.+?) \[FINISHED\]", out, re.M))
    fails = set(re.findall(r"^\s+(.+?) \[FAIL\]", out, re.M))
    passed += len(ends - fails)
    failed += len(fails)
    stuck = [t for t in re.findall(r"^\s+(.+?) \[STARTING\]", out, re.M) if t not in ends]
    print("Stuck:", stuck)
    lines = []
    for block in out.split("Full thread dump:")[-1].split('\n"')[1:]:
        frames = [re.sub(r" \[0x\w+\] in (<\w+>:0|\S*/)| \(.*?\)", " ", l.strip()) for l in block.splitlines()[1:]]
        own = [f for f in frames if re.search(r"Dalvonia|WX\.", f)]
        if not own or "SQLWorkerLoop" in own[0]:
            continue
        name = ['"' + block.split('"')[0] + '"']
        # The test's own thread comes first.
        if "Tests." in "".join(own):
            lines = name + frames[:6] + own[:12] + lines
        else:
            lines += name + frames[:3] + own[:8]
    print("\n".join(lines[:70]))
if stuck and ok:
    print("The first run stuck in %s; the tests it did not finish ran again." % stuck)
print("%d passed, %d failed" % (passed, failed))
sys.exit(0 if ok and failed == 0 else 1)
PY
