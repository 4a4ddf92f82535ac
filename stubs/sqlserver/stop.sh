#!/usr/bin/env bash
# Stops the SQL Server stand-in that start.sh started.   Usage: stop.sh [--dir /tmp/sqlserver]
set -u
dir=/tmp/sqlserver
[ "${1:-}" = "--dir" ] && dir="$2"
[ -f "$dir/mysqld.pid" ] || exit 0
pid=$(cat "$dir/mysqld.pid")
kill "$pid" 2>/dev/null
for _ in $(seq 1 100); do kill -0 "$pid" 2>/dev/null || exit 0; sleep 0.1; done
kill -9 "$pid" 2>/dev/null
