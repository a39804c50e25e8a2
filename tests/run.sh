#!/bin/bash
# Builds, then runs each test class in a test host of its own: the program's forms keep static
# state (the tooltip provider, the Communicator's DataReceived event), so each class starts clean.
# A test still running after 10 minutes stops its host, and the run names it.
cd "$(dirname "$0")/.."
gcc -shared -fPIC -o stubs/ptyshim.so stubs/ptyshim.c -ldl && dotnet build Configurator.slnx || exit 1
status=0
for class in $(grep -ho "public class [A-Za-z]*Tests\b" tests/*.cs | cut -d' ' -f3); do
  MONO_IOMAP=all LD_PRELOAD=$PWD/stubs/ptyshim.so xvfb-run -a dotnet test tests/Tests.csproj --no-build --filter "FullyQualifiedName~Tests.$class." --blame-hang-timeout 10m --blame-hang-dump-type none || status=1
done
exit $status
