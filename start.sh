#!/usr/bin/env bash
# Builds and starts the program with its stand-ins: the time zone service on 127.0.0.1:8766 and
# the update server on 127.0.0.1:8765 (offering $GALVEREN_UPDATE_VERSION, default 1.1.0), with the
# program's settings pointed at them. Plug in the stand-in recorder with stubs/recorder.py.
set -e
here=$(cd "$(dirname "$0")" && pwd)
bash "$here/stubs/prepare.sh"
dotnet build "$here/src" -nologo -v q
node "$here/stubs/timezone-api/server.js" 8766 & tz=$!
bash "$here/stubs/update-server.sh" 8765 "${GALVEREN_UPDATE_VERSION:-1.1.0}" >/dev/null 2>&1 & update=$!
trap 'kill $tz $update 2>/dev/null' EXIT
config="$here/src/bin/Debug/net48/GalveRen.exe.config"
sed -i "s#<value>[^<]*timezone[^<]*</value>#<value>http://127.0.0.1:8766/maps/api/timezone/json</value>#;
        s#<value>[^<]*update.xml</value>#<value>http://127.0.0.1:8765/update.xml</value>#" "$config"
MONO_IOMAP=all LD_PRELOAD="$here/stubs/build/libptyioctl.so" mono "$here/src/bin/Debug/net48/GalveRen.exe"
