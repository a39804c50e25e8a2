#!/bin/bash
# Builds, then runs each test class in a test host of its own: the program's forms keep static
# state (the tooltip provider, the Communicator's DataReceived event), so each class starts clean.
# A test still running after 10 minutes stops its host, and the run names it.
# Xvfb runs with -noreset: libgdiplus opens and closes a display of its own just before the first
# form opens the one it keeps, and a server that resets when its last client leaves drops that
# second connection, so the host's first form (and every later one) fails to start.
cd "$(dirname "$0")/.."
gcc -shared -fPIC -o stubs/ptyshim.so stubs/ptyshim.c -ldl && dotnet build Configurator.slnx || exit 1
status=0
for class in $(grep -ho "public class [A-Za-z]*Tests\b" tests/*.cs | cut -d' ' -f3); do
  MONO_IOMAP=all LD_PRELOAD=$PWD/stubs/ptyshim.so xvfb-run -a -s "-screen 0 1280x1024x24 -noreset" dotnet test tests/Tests.csproj --no-build --filter "FullyQualifiedName~Tests.$class." --blame-hang-timeout 10m --blame-hang-dump-type none || status=1
done
exit $status
