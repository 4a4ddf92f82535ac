#!/usr/bin/env bash
# Stand-in of the ERP's SQL Server database: a MariaDB server of its own (mariadb-install-db into a fresh
# folder, mariadbd on 127.0.0.1 only, no systemd), with the database "erp", the tables of Core.Business's
# mappings and the stored procedures of procedures/*.sql.
# Usage: start.sh [--port 3316] [--dir /tmp/sqlserver]   (stop it with stop.sh and the same --dir)
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
port=3316
dir=/tmp/sqlserver
while [ $# -gt 0 ]; do
    case "$1" in
        --port) port="$2"; shift 2 ;;
        --dir) dir="$2"; shift 2 ;;
        *) echo "unknown argument $1" >&2; exit 2 ;;
    esac
done

"$here/stop.sh" --dir "$dir" >/dev/null 2>&1 || true
rm -rf "$dir"
mkdir -p "$dir/data"
mariadb-install-db --no-defaults --datadir="$dir/data" --auth-root-authentication-method=normal \
    --skip-test-db --user="$(id -un)" >"$dir/install.log" 2>&1
mariadbd --no-defaults --datadir="$dir/data" --socket="$dir/mysqld.sock" --pid-file="$dir/mysqld.pid" \
    --bind-address=127.0.0.1 --port="$port" --skip-name-resolve --user="$(id -un)" \
    --lower-case-table-names=1 --character-set-server=utf8mb4 --collation-server=utf8mb4_unicode_ci \
    --log-error="$dir/error.log" >/dev/null 2>&1 &
for _ in $(seq 1 100); do
    [ -S "$dir/mysqld.sock" ] && mariadb --socket="$dir/mysqld.sock" -uroot -e "SELECT 1" >/dev/null 2>&1 && break
    sleep 0.2
done
sql() { mariadb --socket="$dir/mysqld.sock" -uroot "$@"; }
sql -e "CREATE DATABASE erp; CREATE USER 'erp'@'127.0.0.1' IDENTIFIED BY 'erp'; GRANT ALL ON erp.* TO 'erp'@'127.0.0.1';"
schema="$here/Schema/bin/Debug/net48/SqlServerStandIn.Schema.exe"
[ -f "$schema" ] || dotnet build "$here/Schema/SqlServerStandIn.Schema.csproj" >/dev/null
mono "$schema" | sql erp
for file in "$here"/procedures/*.sql; do
    [ -e "$file" ] && sql erp <"$file"
done
echo "SQL Server stand-in on 127.0.0.1:$port, database erp (user erp, password erp)"
