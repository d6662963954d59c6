#!/bin/sh
# Builds the program, the stand-in's preload library and the tests, then runs all the tests.
set -e
cd "$(dirname "$0")"
gcc -shared -fPIC -o stubs/ptyioctl.so stubs/ptyioctl.c -ldl
LD_PRELOAD="$PWD/stubs/ptyioctl.so" xvfb-run -a dotnet test tests "$@"
