#!/usr/bin/env bash
# Builds the program and its tests and runs all tests, with what the stand-ins need in place.
set -e
here=$(cd "$(dirname "$0")" && pwd)
bash "$here/stubs/prepare.sh"
LD_PRELOAD="$here/stubs/build/libptyioctl.so" MONO_IOMAP=all xvfb-run -a dotnet test "$here/tests/GalveRen.Tests" --blame-hang-timeout 120s --logger "console;verbosity=normal" "$@"
