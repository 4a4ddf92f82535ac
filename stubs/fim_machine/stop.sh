#!/usr/bin/env bash
# stop.sh - stops the fim_machine stand-in (fabric inspection machine, for runs and tests) that
# start.sh started in $FIM_DIR (default /tmp/fim): signals that start.sh by its recorded pid; it
# then stops the responder and socat and removes the links.
DIR=${FIM_DIR:-/tmp/fim}
PID=$(cat "$DIR/start.pid" 2>/dev/null) || { echo "stop.sh: not running (no $DIR/start.pid)"; exit 0; }
kill -TERM "$PID" 2>/dev/null || { echo "stop.sh: pid $PID not running"; rm -f "$DIR/start.pid"; exit 0; }
for _ in $(seq 1 50); do kill -0 "$PID" 2>/dev/null || break; sleep 0.1; done
kill -0 "$PID" 2>/dev/null && { echo "stop.sh: pid $PID still running" >&2; exit 1; }
echo "stop.sh: stopped"
