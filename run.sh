#!/usr/bin/env bash
# Builds and runs the site with its database, the SQL Server stand-in and the file-scan stand-in.
#   ./run.sh start   serve http://127.0.0.1:8080/AppForm_new.aspx until stopped (Ctrl+C)
#   ./run.sh test    start everything, run the tests, stop everything
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
PGBIN=/usr/lib/postgresql/15/bin
PGPORT=55432
# The postgres user and nginx's workers must reach their folders, wherever the checkout lies.
PGRUN=/tmp/apprentice-postgres
NGINXTMP=/tmp/apprentice-nginx
export PGPASSWORD=apprentice
MODE=${1:-start}
PIDS=()

install_packages() {
    local pkgs="mono-devel mono-fastcgi-server4 nginx-light libgdiplus fonts-dejavu-core postgresql clamav" missing=""
    [ "$MODE" = test ] && pkgs="$pkgs tesseract-ocr"
    for p in $pkgs; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
    if [ -n "$missing" ]; then
        apt-get update -qq
        DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
    fi
}

prepare() {
    stop_all
    rm -rf "$RUN" "$PGRUN" "$NGINXTMP"
    mkdir -p "$RUN/D:/APPRENTICESHIPADVERTISEMENT" "$RUN/D:/APPRENTICESHIP2023D" "$RUN/log" "$PGRUN/data" "$NGINXTMP"
    cp data/*.pdf "$RUN/D:/APPRENTICESHIPADVERTISEMENT/"
    dotnet build src/ApprenticeTrainee.csproj -nologo -v q | grep -E "error|Build succeeded" || true
    dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v q -o "$RUN/sqlserver"
}

start_database() {
    chown -R postgres "$PGRUN"
    su postgres -c "$PGBIN/initdb -D $PGRUN/data -U postgres --auth-local=trust --auth-host=scram-sha-256" >/dev/null
    su postgres -c "$PGBIN/pg_ctl -D $PGRUN/data -l $PGRUN/postgres.log -w -o '-p $PGPORT -k $PGRUN -c listen_addresses=127.0.0.1' start" >/dev/null
    psql -q -h "$PGRUN" -p $PGPORT -U postgres -c "CREATE ROLE apprentice LOGIN PASSWORD 'apprentice'" -c "CREATE DATABASE apprentice OWNER apprentice"
    psql -q -h 127.0.0.1 -p $PGPORT -U apprentice -d apprentice -v ON_ERROR_STOP=1 -f db/schema.sql -f db/seed.sql
}

start_services() {
    TDS_PORT=1433 PGHOST=127.0.0.1 PGPORT=$PGPORT dotnet "$RUN/sqlserver/SqlServer.dll" >"$RUN/log/sqlserver.log" 2>&1 &
    PIDS+=($!)
    # The site's working directory is the run folder, so its D:/... folders are found there.
    (cd "$RUN" && exec fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:9000 /printlog=false >"$RUN/log/site.log" 2>&1) &
    PIDS+=($!)
    (cd "$RUN" && exec fastcgi-mono-server4 /applications=/:"$ROOT/stubs/FileScan" /socket=tcp:127.0.0.1:9001 /printlog=false >"$RUN/log/filescan.log" 2>&1) &
    PIDS+=($!)
    cat >"$RUN/nginx.conf" <<EOF
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/log/nginx.log;
events { worker_connections 256; }
http {
    access_log off;
    client_body_temp_path $NGINXTMP/body;
    fastcgi_temp_path $NGINXTMP/fastcgi;
    proxy_temp_path $NGINXTMP/proxy;
    uwsgi_temp_path $NGINXTMP/uwsgi;
    scgi_temp_path $NGINXTMP/scgi;
    client_max_body_size 4m;
    server {
        listen 127.0.0.1:8080;
        root $ROOT/src;
        location / {
            fastcgi_pass 127.0.0.1:9000;
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
        }
    }
    server {
        listen 127.0.0.1:8081;
        root $ROOT/stubs/FileScan;
        location / {
            fastcgi_pass 127.0.0.1:9001;
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
        }
    }
}
EOF
    nginx -c "$RUN/nginx.conf"
    for url in http://127.0.0.1:8080/AppForm_new.aspx "http://127.0.0.1:8081/nClamAVFileScan.asmx?wsdl"; do
        for _ in $(seq 120); do
            [ "$(curl -s -o /dev/null -w '%{http_code}' "$url")" = 200 ] && continue 2
            sleep 1
        done
        echo "no answer from $url; see $RUN/log" >&2
        return 1
    done
}

stop_all() {
    [ -f "$RUN/nginx.pid" ] && nginx -c "$RUN/nginx.conf" -s stop 2>/dev/null || true
    for pid in "${PIDS[@]}"; do kill "$pid" 2>/dev/null || true; done
    [ -f "$PGRUN/data/postmaster.pid" ] && su postgres -c "$PGBIN/pg_ctl -D $PGRUN/data -m fast stop" >/dev/null 2>&1 || true
    PIDS=()
}

install_packages
prepare
trap stop_all EXIT
start_database
start_services
case "$MODE" in
    start)
        echo "Serving http://127.0.0.1:8080/AppForm_new.aspx (Ctrl+C stops)"
        trap 'exit 0' INT TERM
        wait
        ;;
    test)
        dotnet test tests/ApprenticeTrainee.Tests -nologo
        ;;
    *)
        echo "usage: $0 start|test" >&2
        exit 2
        ;;
esac
