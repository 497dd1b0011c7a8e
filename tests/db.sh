#!/usr/bin/env bash
# Sourced by tests/run.sh: starts a throwaway PostgreSQL 15 cluster on 127.0.0.1 (a free port),
# loads 003_ElbeTraWebClientBin/northwind.sql into database "northwind", exports NORTHWIND_DB
# (the domain service's connection setting) and stops the cluster when the shell exits.
# Nothing is done when NORTHWIND_DB is already set.
if [ -z "${NORTHWIND_DB:-}" ]; then
  pgbin=/usr/lib/postgresql/15/bin
  pgdir=$(mktemp -d /tmp/northwind-pg.XXXXXX)
  as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
  [ "$(id -u)" = 0 ] && chown postgres "$pgdir"
  # A free port: another run on this machine may be starting a cluster at the same time.
  for try in 1 2 3 4 5; do
    port=$((20000 + RANDOM % 20000))
    (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && continue
    [ -d "$pgdir/data" ] || as_pg "$pgbin/initdb" -D "$pgdir/data" -U postgres -A trust -E UTF8 --no-locale >/dev/null
    as_pg "$pgbin/pg_ctl" -D "$pgdir/data" -l "$pgdir/log" -w -o "-p $port -k $pgdir -c listen_addresses=127.0.0.1 -c fsync=off" start >/dev/null && break
  done
  trap 'as_pg "$pgbin/pg_ctl" -D "$pgdir/data" -m fast -w stop >/dev/null; rm -rf "$pgdir"' EXIT
  "$pgbin/psql" -q -h 127.0.0.1 -p "$port" -U postgres -c 'CREATE DATABASE northwind' >/dev/null
  "$pgbin/psql" -q -h 127.0.0.1 -p "$port" -U postgres -d northwind -v ON_ERROR_STOP=1 \
    -f "$(dirname "${BASH_SOURCE[0]}")/../003_ElbeTraWebClientBin/northwind.sql" >/dev/null
  export NORTHWIND_DB="Host=127.0.0.1;Port=$port;Username=postgres;Database=northwind"
fi
