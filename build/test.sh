#!/usr/bin/env bash
# Builds the library and the tests, then runs the tests under Mono (Xvfb for the forms).
# Last line: "N passed, N failed" from the runner's summary. Exit code non-zero when the build or a test fails.
set -eo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build tests/Prisarix.Tests/Prisarix.Tests.csproj -v q -clp:NoSummary -nologo
# the products' chats, which open the chat palette (an assembly of their own over the library and the palette)
dotnet build build/Prisarix.AiChat/Prisarix.AiChat.csproj -v q -clp:NoSummary -nologo
# the CE-to-SQLite converter (Prisarix.CeToSqLiteConverter), which the converter test starts as its program
dotnet build build/CeToSqLiteConverter/CeToSqLiteConverter.csproj -v q -clp:NoSummary -nologo
# the three database editors (Electrica, SCS, ASU), each a WinExe over the library. Their Program.cs files name
# catalogue tables that are still left out of the library (DbAcadDevice, DbGraphic, ScsWorkPlaceDbKit, Prisarix.ObjectLib.ESN.Db.DbConverters):
# until those build, an editor that fails to build is reported here and the tests run on.
for editor in ElectricaDataBaseEditor ScsDataBaseEditor AsuDbEditor; do
  dotnet build build/$editor/$editor.csproj -v q -clp:NoSummary -nologo || echo "editor $editor does not build yet"
done
# the CDS HTTP server and the collaboration server stand-in, which the server tests start on loopback
dotnet build build/Eldeza.Cds.Server.Http/Eldeza.Cds.Server.Http.csproj -v q -clp:NoSummary -nologo
dotnet build stubs/CollaborationServer/CollaborationServer.csproj -v q -clp:NoSummary -nologo
# the ASU MCP relay (AsuMcp.exe, the program the ASU AI bridge starts), which relay tests start over stdio or --http
dotnet build build/AsuMcp/AsuMcp.csproj -v q -clp:NoSummary -nologo
# the common MCP relay (CwMcp.exe, the program the products of the common AI tools start), which the CAE relay test
# starts over stdio with a product's name
dotnet build build/CwMcp/CwMcp.csproj -v q -clp:NoSummary -nologo
# the model server stand-in, which the chat palette tests ask through the OpenAI provider
dotnet build stubs/ModelServer/ModelServer.csproj -v q -clp:NoSummary -nologo
# the CAD host stand-in (an exe named ncad that starts the add-in and runs its commands by name), with the native
# stand-ins of the host's core built beside it; the CAD tests start stubs/CadHost/Host/bin/Debug/net48/ncad.exe. Its
# build builds the products' own assemblies (build/Prisarix.Electrica, .SCS, .OPS, .Heating, .ASU) and copies them beside
# it, where ncad --product loads one
dotnet build stubs/CadHost/Host/Host.csproj -v q -clp:NoSummary -nologo
bash stubs/CadHost/native/build.sh stubs/CadHost/Host/bin/Debug/net48
# the chat palette runs inside the CAD program too: its system functions (user32) beside the tests
g++ -std=c++17 -shared -fPIC -O1 -o tests/Prisarix.Tests/bin/Debug/net48/user32.dll stubs/CadHost/native/User32.cpp
cp tests/Prisarix.Tests/bin/Debug/net48/user32.dll build/CeToSqLiteConverter/bin/Debug/net48/
for editor in ElectricaDataBaseEditor ScsDataBaseEditor AsuDbEditor; do
  if [ -d build/$editor/bin/Debug/net48 ]; then cp tests/Prisarix.Tests/bin/Debug/net48/user32.dll build/$editor/bin/Debug/net48/; fi
done
runner=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
out=tests/Prisarix.Tests/bin/Debug/net48
set +e
log=$(mktemp)
# The Mono runtime sometimes dies under the runner (SIGSEGV as the tests start, an assertion in class.c, a SIGSEGV as
# the Studio tests, which run after all the others, start the Studio) or hangs in its process handling; such a run ends
# by a signal or the time limit without a summary, and runs again, at most three times in all. A run that gives a
# summary counts as it is: a failed test is never run again. The Studio tests run in a runner of their own: in a fresh
# process their start has not died.
run_tests() {
  for attempt in 1 2 3; do
    xvfb-run -a timeout -k 10 1500 mono "$runner" "$out/Prisarix.Tests.dll" -noshadow -nocolor "$@" | tee "$log"
    rc=${PIPESTATUS[0]}
    summary=$(grep -a -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+" "$log" | tail -1)
    if [ -n "$summary" ] || [ "$rc" -lt 124 ]; then return; fi
    echo "test runner ended with $rc and no summary (attempt $attempt)"
  done
}
passed=0
failed=0
status=0
for part in -nonamespace -namespace; do
  run_tests "$part" Prisarix.Tests.Studio
  if [ -z "$summary" ]; then failed=$((failed + 1)); status=1; continue; fi
  total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
  failures=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")
  skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
  errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
  passed=$((passed + total - failures - skipped))
  failed=$((failed + failures + errors))
  if [ "$rc" -ne 0 ]; then status=$rc; fi
done
set -e
rm -f "$log"
echo "$passed passed, $failed failed"
exit $status
