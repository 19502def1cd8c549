# Sourced by scripts/test.sh and scripts/example.sh: installs what is missing from Debian's
# packages, then starts and stops the services the library needs here: a throw-away
# PostgreSQL cluster with db/*.sql loaded, stubs/SqlServerStandIn (SQL Server's stand-in)
# on 127.0.0.1:1433, which hands every request on to that cluster, and for Integrated
# Security a throw-away Kerberos realm whose user's ticket SqlClient sends at login.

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
  PG_BIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)
  mkdir "$WORK/pg" && chown postgres "$WORK/pg"
  runuser -u postgres -- "$PG_BIN/initdb" -D "$WORK/pg" -A trust -U postgres -E UTF8 >/dev/null
  runuser -u postgres -- "$PG_BIN/pg_ctl" -D "$WORK/pg" -l "$WORK/pg/log" -w \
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

# A throw-away KDC (realm SAFE.TEST on 127.0.0.1:58088) with the principals tester and
# MSSQLSvc/localhost[:1433]; kinit's tester and exports KRB5_CONFIG and KRB5CCNAME.
start_kdc() {
  mkdir "$WORK/krb5"
  cat > "$WORK/krb5/krb5.conf" <<CONF
[libdefaults]
  default_realm = SAFE.TEST
  dns_lookup_kdc = false
  dns_lookup_realm = false
  rdns = false
[realms]
  SAFE.TEST = {
    kdc = 127.0.0.1:58088
  }
[domain_realm]
  localhost = SAFE.TEST
CONF
  cat > "$WORK/krb5/kdc.conf" <<CONF
[realms]
  SAFE.TEST = {
    database_name = $WORK/krb5/principal
    key_stash_file = $WORK/krb5/stash
    kdc_ports = 58088
    kdc_tcp_ports = 58088
  }
CONF
  export KRB5_CONFIG="$WORK/krb5/krb5.conf" KRB5_KDC_PROFILE="$WORK/krb5/kdc.conf"
  export KRB5CCNAME="FILE:$WORK/krb5/ccache"
  kdb5_util create -s -r SAFE.TEST -P "master-$$" >/dev/null
  kadmin.local -q "addprinc -pw tester-$$ tester" >/dev/null
  # SqlClient on Mono names the service MSSQLSvc/localhost:1433, which GSSAPI asks for as
  # MSSQLSvc/localhost (a host-based name without the port): both are there
  kadmin.local -q "addprinc -randkey MSSQLSvc/localhost:1433" >/dev/null
  kadmin.local -q "addprinc -randkey MSSQLSvc/localhost" >/dev/null
  krb5kdc -r SAFE.TEST -P "$WORK/krb5/kdc.pid"
  echo "tester-$$" | kinit tester >/dev/null
}

# The test site tests/web in its host: fastcgi-mono-server4 (127.0.0.1:59000) behind nginx
# (http://127.0.0.1:58080), also as the virtual directory /app; exports SITE_URL and SITE_DIR.
start_web() {
  export SITE_DIR="$PWD/tests/web" SITE_URL="http://127.0.0.1:58080"
  mkdir -p "$SITE_DIR/bin" "$WORK/nginx"
  cp src/bin/Debug/net48/Safe.Class.dll "$SITE_DIR/bin/"
  fastcgi-mono-server4 /applications=/:"$SITE_DIR",/app:"$SITE_DIR" /socket=tcp:127.0.0.1:59000 > "$WORK/fastcgi.log" 2>&1 &
  FASTCGI_PID=$!
  cat > "$WORK/nginx/nginx.conf" <<CONF
pid $WORK/nginx/nginx.pid;
error_log $WORK/nginx/error.log;
events {}
http {
  access_log off;
  client_body_temp_path $WORK/nginx/body;
  fastcgi_temp_path $WORK/nginx/fastcgi;
  proxy_temp_path $WORK/nginx/proxy;
  uwsgi_temp_path $WORK/nginx/uwsgi;
  scgi_temp_path $WORK/nginx/scgi;
  server {
    listen 127.0.0.1:58080;
    root $SITE_DIR;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param HTTP_HOST \$http_host;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:59000;
    }
  }
}
CONF
  nginx -c "$WORK/nginx/nginx.conf" -p "$WORK/nginx"
  for i in $(seq 1 150); do
    curl -sf -o /dev/null "$SITE_URL/index.aspx" && return 0
    sleep 0.2
  done
  cat "$WORK/fastcgi.log" "$WORK/nginx/error.log"
  return 1
}

stop_services() {
  [ -s "$WORK/nginx/nginx.pid" ] && kill "$(cat "$WORK/nginx/nginx.pid")" 2>/dev/null
  [ -n "${FASTCGI_PID:-}" ] && kill "$FASTCGI_PID" 2>/dev/null
  [ -s "$WORK/krb5/kdc.pid" ] && kill "$(cat "$WORK/krb5/kdc.pid")" 2>/dev/null
  [ -n "${STANDIN_PID:-}" ] && kill "$STANDIN_PID" 2>/dev/null
  if [ -s "$WORK/standin.log" ]; then
    echo "== stand-in log"; cat "$WORK/standin.log"
  fi
  runuser -u postgres -- "$PG_BIN/pg_ctl" -D "$WORK/pg" -m fast stop >/dev/null 2>&1
  rm -rf "$WORK"
}
