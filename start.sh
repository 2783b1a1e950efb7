#!/bin/bash
# Builds the server, creates its SQLite database from Schema.sql when it is missing, and serves it on 127.0.0.1:PORT
# (nginx in front of fastcgi-mono-server4 on PORT+1) until stopped.
set -e
port=${1:?usage: start.sh PORT}
cd "$(dirname "$0")"
web=$PWD/HierarchyConverterSample.Web
dotnet build "$web" -nologo -v q
mkdir -p "$web/App_Data"
[ -f "$web/App_Data/Posts.db" ] || sqlite3 "$web/App_Data/Posts.db" < "$web/Schema.sql"
run=$(mktemp -d)
sed -e "s|@PORT@|$port|; s|@FASTCGI_PORT@|$((port + 1))|; s|@ROOT@|$web|; s|@RUN@|$run|" nginx.conf > "$run/nginx.conf"
LD_LIBRARY_PATH="$web/native" fastcgi-mono-server4 /applications=/:"$web" /socket=tcp:127.0.0.1:$((port + 1)) &
trap 'kill $!' EXIT
nginx -c "$run/nginx.conf" -g 'daemon off;'
