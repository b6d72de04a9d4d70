#!/bin/bash
# Builds the site, starts it behind nginx on 127.0.0.1 and prints its URL once it answers. "./site.sh stop" ends it.
cd "$(dirname "$0")"
if [ "$1" = stop ]; then
    kill $(cat run/*.pid 2>/dev/null) 2>/dev/null
    rm -f run/fastcgi.pid
    exit 0
fi
set -e
mkdir -p run src/App_Data src/Images/Profile
dotnet build -v q -nologo stubs -o src/bin
dotnet build -v q -nologo src
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9089 > run/fastcgi.log 2>&1 &
echo $! > run/fastcgi.pid
nginx -p "$PWD/" -c host/nginx.conf -e run/nginx.log
for i in $(seq 60); do curl -sf -o /dev/null http://127.0.0.1:8089/ && break; sleep 2; done
echo "http://127.0.0.1:8089/"
