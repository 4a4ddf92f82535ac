#!/usr/bin/env bash
# start.sh - starts the stand-in of the fabric inspection machine (a Modbus RTU slave) for runs
# and tests; not product code. See README.md beside this file.
#
# Makes a socat pseudo-terminal pair in $FIM_DIR (default /tmp/fim):
#   $FIM_DIR/ttyClient   the "COM port" the .NET program opens (SerialPort_PortName)
#   $FIM_DIR/ttyMachine  the end fim_machine.py answers on
# builds $FIM_DIR/ptyshim.so (the LD_PRELOAD the Mono program needs), then runs the responder in
# the foreground until it stops (Ctrl-C, stop.sh, or socat going away), and then stops socat.
# Extra arguments go to `fim_machine.py serve`, e.g.  start.sh --registers "3=120,5=7"
set -euo pipefail

HERE=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
DIR=${FIM_DIR:-/tmp/fim}
PY=${PYTHON:-python3}
mkdir -p "$DIR"

# socat (Debian package "socat")
if ! command -v socat >/dev/null 2>&1; then
    if [ "$(id -u)" = 0 ] && command -v apt-get >/dev/null 2>&1; then
        echo "start.sh: socat missing, installing it with apt-get" >&2
        apt-get install -y socat >/dev/null 2>&1 || { apt-get update >/dev/null 2>&1 && apt-get install -y socat >/dev/null; }
    fi
    command -v socat >/dev/null 2>&1 || { echo "start.sh: socat not found; apt-get install -y socat" >&2; exit 1; }
fi

# The LD_PRELOAD shim for Mono (kept out of the repo).
SHIM="$DIR/ptyshim.so"
if command -v cc >/dev/null 2>&1; then
    if [ ! -f "$SHIM" ] || [ "$HERE/ptyshim.c" -nt "$SHIM" ]; then
        cc -O2 -Wall -shared -fPIC -o "$SHIM" "$HERE/ptyshim.c" -ldl
    fi
else
    echo "start.sh: no C compiler, $SHIM not built (Mono cannot open the pty without it)" >&2
fi

# One instance per directory.
if [ -f "$DIR/start.pid" ] && kill -0 "$(cat "$DIR/start.pid")" 2>/dev/null; then
    echo "start.sh: already running (pid $(cat "$DIR/start.pid")); stop it with $HERE/stop.sh" >&2
    exit 1
fi
echo $$ > "$DIR/start.pid"

rm -f "$DIR/ttyClient" "$DIR/ttyMachine"
socat -d -d "pty,raw,echo=0,link=$DIR/ttyClient" "pty,raw,echo=0,link=$DIR/ttyMachine" \
    >"$DIR/socat.log" 2>&1 &
SOCAT_PID=$!
RESP_PID=

cleanup() {
    trap - EXIT INT TERM
    if [ -n "$RESP_PID" ] && kill -0 "$RESP_PID" 2>/dev/null; then
        kill -TERM "$RESP_PID" 2>/dev/null || true
        wait "$RESP_PID" 2>/dev/null || true
    fi
    if kill -0 "$SOCAT_PID" 2>/dev/null; then
        kill -TERM "$SOCAT_PID" 2>/dev/null || true
        wait "$SOCAT_PID" 2>/dev/null || true
    fi
    rm -f "$DIR/ttyClient" "$DIR/ttyMachine" "$DIR/start.pid"
    echo "fim_machine: stopped (socat stopped, links removed)"
}
trap cleanup EXIT
trap 'exit 130' INT
trap 'exit 143' TERM

for _ in $(seq 1 100); do
    [ -e "$DIR/ttyClient" ] && [ -e "$DIR/ttyMachine" ] && break
    kill -0 "$SOCAT_PID" 2>/dev/null || { cat "$DIR/socat.log" >&2; echo "start.sh: socat exited" >&2; exit 1; }
    sleep 0.05
done
[ -e "$DIR/ttyClient" ] && [ -e "$DIR/ttyMachine" ] || { echo "start.sh: socat links did not appear" >&2; exit 1; }

echo "fim_machine: client port $DIR/ttyClient (-> $(readlink "$DIR/ttyClient"))"
echo "fim_machine: run the Mono program with LD_PRELOAD=$SHIM"
echo "fim_machine: log $DIR/fim_machine.log, state $DIR/state.json (set values: $HERE/fim_machine.py set 3=120 5=7)"

# In the background + wait, so that a TERM to this script is handled at once.
"$PY" -u "$HERE/fim_machine.py" serve --port "$DIR/ttyMachine" --state "$DIR/state.json" \
    --log "$DIR/fim_machine.log" "$@" &
RESP_PID=$!
set +e
wait "$RESP_PID"
RC=$?
RESP_PID=
exit "$RC"
