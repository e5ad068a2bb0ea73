#!/usr/bin/env bash
# Builds the native stand-ins into the folder given (the tests' output): each library under the name the add-in's
# DllImport gives, which Mono loads as it is named.
set -e
out=$1; src=$(dirname "$0")
for lib in CwWoEngine CwWiseObject CwDocService CwCenterCore; do
  g++ -std=c++17 -shared -fPIC -O1 -o "$out/$lib.dll" "$src/$lib.cpp"
done
