#!/usr/bin/env bash
# Builds what the stand-ins need and lays out what they serve, in stubs/build/:
# the pty modem-line library, the update server's folder with the stand-in installer, the time
# zone stand-in's package, and the registry key Windows always has for USB devices.
set -e
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$here/build/update"
[ "$here/build/libptyioctl.so" -nt "$here/ptyioctl.c" ] || gcc -shared -fPIC -O2 -o "$here/build/libptyioctl.so" "$here/ptyioctl.c" -ldl
[ "$here/build/update/setup.exe" -nt "$here/installer.cs" ] || mcs -nologo -out:"$here/build/update/setup.exe" "$here/installer.cs"
[ -d "$here/timezone-api/node_modules/tz-lookup" ] || (cd "$here/timezone-api" && npm install --no-audit --no-fund --silent)
mkdir -p /etc/mono/registry/LocalMachine/system/currentcontrolset/enum/usb
