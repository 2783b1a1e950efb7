#!/bin/bash
# Builds everything, starts the server on 127.0.0.1:${PORT:-8085} the README's way, runs the tests against it, stops it.
set -e
cd "$(dirname "$0")"
port=${PORT:-8085}
dotnet build tests -nologo -v q
setsid ./start.sh "$port" > "$(mktemp)" 2>&1 &
server=$!
trap 'kill -- -$server' EXIT
export SERVICE_BASE_ADDRESS=http://127.0.0.1:$port/
for i in $(seq 120); do
    curl -sf "${SERVICE_BASE_ADDRESS}HierarchyConverterSample-Web-Services-PostsService.svc/GetPosts" > /dev/null && break
    sleep 1
done
dotnet test tests --no-build
