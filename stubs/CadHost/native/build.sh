#!/usr/bin/env bash
# Builds the native stand-ins into the folder given (the tests' output): each library under the name the add-in's
# DllImport gives, which Mono loads as it is named.
set -e
out=$1; src=$(dirname "$0")
for lib in CwWoEngine CwDocService; do
  g++ -std=c++17 -shared -fPIC -O1 -Wl,-soname,$lib.dll -o "$out/$lib.dll" "$src/$lib.cpp"
done
# The wise objects with the drawing that holds them and the command line's typed answers; the core's components reach
# them through it (the core library names it as a library it needs, found beside it).
g++ -std=c++17 -shared -fPIC -O1 -Wl,-soname,CwWiseObject.dll -o "$out/CwWiseObject.dll" "$src/CwWiseObject.cpp" "$src/Drawing.cpp" "$src/CommandLine.cpp"
g++ -std=c++17 -shared -fPIC -O1 -Wl,-soname,CwCenterCore.dll -Wl,-rpath,'$ORIGIN' -o "$out/CwCenterCore.dll" "$src/CwCenterCore.cpp" "$src/NativeComponents.cpp" "$out/CwWiseObject.dll"
# The system functions of the host process that Mono on Linux lacks: the library loader (mapped for the library by
# Prisarix.dll.config, as Mono keeps kernel32 to itself) and the message box.
g++ -std=c++17 -shared -fPIC -O1 -o "$out/CadHostKernel32.dll" "$src/Kernel32.cpp" -ldl
cp "$src/Prisarix.dll.config" "$out/"
g++ -std=c++17 -shared -fPIC -O1 -o "$out/user32.dll" "$src/User32.cpp"
