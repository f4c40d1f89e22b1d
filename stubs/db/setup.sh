#!/bin/bash
# Starts the Oracle stand-in (MariaDB in sql_mode=ORACLE, see ../../README.md) and Redis on
# 127.0.0.1, creates the library's user and loads stubs/db/*.sql, then db/*.sql, in name order.
# Safe to run again: a server that answers is reused and every SQL file loads twice harmlessly;
# with --fresh (as CI runs it) the stand-in's server is stopped and its data folder made anew.
# Settings (environment): ALSAREN_DB_DIR (data folder), ALSAREN_DB_PORT, ALSAREN_DB_USER, ALSAREN_DB_PASSWORD.
set -e
root=$(cd "$(dirname "$0")/../.." && pwd)
dir=${ALSAREN_DB_DIR:-/tmp/alsaren-mariadb}
port=${ALSAREN_DB_PORT:-3306}
user=${ALSAREN_DB_USER:-alsaren}
password=${ALSAREN_DB_PASSWORD:-alsaren}
sock=$dir/mysqld.sock
sql() { mariadb --socket="$sock" -uroot "$@"; }

mkdir -p "$dir"
if [ "$1" = --fresh ]; then
  if sql -e 'SELECT 1' >/dev/null 2>&1; then
    mariadb-admin --socket="$sock" -uroot shutdown
    for i in $(seq 1 30); do [ -e "$dir/mysqld.pid" ] || break; sleep 1; done
  fi
  rm -rf "$dir/data"
fi
if ! sql -e 'SELECT 1' >/dev/null 2>&1; then
  if (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null; then
    # The port is held by another server: Debian's own, that its package may start, gives way.
    if mariadb-admin --socket=/run/mysqld/mysqld.sock ping >/dev/null 2>&1; then
      mariadb-admin --socket=/run/mysqld/mysqld.sock shutdown; sleep 2
    else
      echo "port $port on 127.0.0.1 is taken by another program" >&2; exit 1
    fi
  fi
  if [ ! -d "$dir/data/mysql" ]; then
    mariadb-install-db --user=root --datadir="$dir/data" --auth-root-authentication-method=socket >"$dir/install.log" 2>&1
  fi
  setsid mariadbd --user=root --datadir="$dir/data" --socket="$sock" --pid-file="$dir/mysqld.pid" \
    --bind-address=127.0.0.1 --port="$port" --sql-mode=ORACLE --lower-case-table-names=1 \
    --div-precision-increment=20 --log-error="$dir/error.log" </dev/null >/dev/null 2>&1 &
  for i in $(seq 1 60); do sql -e 'SELECT 1' >/dev/null 2>&1 && break; sleep 1; done
  sql -e 'SELECT 1' >/dev/null || { tail -20 "$dir/error.log"; exit 1; }
fi

if ! redis-cli -h 127.0.0.1 ping >/dev/null 2>&1; then
  redis-server --bind 127.0.0.1 --port 6379 --daemonize yes --dir "$dir" --logfile "$dir/redis.log" >/dev/null
  for i in $(seq 1 20); do redis-cli -h 127.0.0.1 ping >/dev/null 2>&1 && break; sleep 0.5; done
fi

sql -e "CREATE USER IF NOT EXISTS '$user'@'127.0.0.1' IDENTIFIED BY '$password';
  GRANT ALL PRIVILEGES ON *.* TO '$user'@'127.0.0.1'; FLUSH PRIVILEGES;"
# In name order; a file that fails (a view over, or a copy of, a table of a later file) is tried again after the rest.
pending=$(ls "$root"/stubs/db/*.sql "$root"/db/*.sql 2>/dev/null || true)
while [ -n "$pending" ]; do
  failed=""
  for f in $pending; do
    sql --default-character-set=utf8mb4 < "$f" 2>"$dir/load.err" || failed="$failed $f"
  done
  if [ "$(echo $failed)" = "$(echo $pending)" ]; then
    for f in $failed; do echo "failed to load $f:" >&2; sql --default-character-set=utf8mb4 < "$f" >&2 || true; done
    exit 1
  fi
  pending=$failed
done
echo "MariaDB (Oracle mode) on 127.0.0.1:$port and Redis on 127.0.0.1:6379 are ready; db/ loaded."
