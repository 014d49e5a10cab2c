#!/bin/sh
# Builds every part and runs the tests under Mono, one at a time, with an X display. The tests
# start and stop the device stand-ins of stubs/device themselves.
set -e
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
xvfb-run -a dotnet test HfcSuite.sln
