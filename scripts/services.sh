# Sourced by scripts/test.sh and scripts/example.sh: installs what is missing from Debian's
# packages, then starts and stops the services the library needs here: a throw-away
# PostgreSQL cluster with db/*.sql loaded, and stubs/SqlServerStandIn (SQL Server's stand-in)
# on 127.0.0.1:1433, which hands every request on to that cluster.

PG_PORT=55432
install_missing() {
  local need=""
  command -v mono >/dev/null || need="$need mono-complete"
  ls /usr/lib/postgresql/*/bin/initdb >/dev/null 2>&1 || need="$need postgresql"
  for p in "$@"; do dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"; done
  if [ -n "$need" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $need
  fi
}

start_services() {
  WORK=$(mktemp -d)
  chmod 755 "$WORK"
  trap stop_services EXIT
  local bin
  bin=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)
  mkdir "$WORK/pg" && chown postgres "$WORK/pg"
  runuser -u postgres -- "$bin/initdb" -D "$WORK/pg" -A trust -U postgres -E UTF8 >/dev/null
  runuser -u postgres -- "$bin/pg_ctl" -D "$WORK/pg" -l "$WORK/pg/log" -w \
    -o "-p $PG_PORT -k $WORK/pg -c listen_addresses=127.0.0.1" start >/dev/null
  for db in db/*.sql; do
    name=$(basename "$db" .sql)
    psql -q -h 127.0.0.1 -p $PG_PORT -U postgres -c "CREATE DATABASE $name"
    psql -q -h 127.0.0.1 -p $PG_PORT -U postgres -d "$name" -v ON_ERROR_STOP=1 -f "$db"
  done
  dotnet build -c Release stubs/SqlServerStandIn/SqlServerStandIn.csproj -v q -nologo
  STANDIN_PG="Host=127.0.0.1;Port=$PG_PORT;Username=postgres" \
    dotnet stubs/SqlServerStandIn/bin/Release/net10.0/SqlServerStandIn.dll > "$WORK/standin.log" 2>&1 &
  STANDIN_PID=$!
  for i in $(seq 1 100); do
    (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null && return 0
    sleep 0.2
  done
  cat "$WORK/standin.log"
  return 1
}

stop_services() {
  [ -n "${STANDIN_PID:-}" ] && kill "$STANDIN_PID" 2>/dev/null
  if [ -s "$WORK/standin.log" ]; then
    echo "== stand-in log"; cat "$WORK/standin.log"
  fi
  runuser -u postgres -- "$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)/pg_ctl" \
    -D "$WORK/pg" -m fast stop >/dev/null 2>&1
  rm -rf "$WORK"
}
