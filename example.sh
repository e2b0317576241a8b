#!/usr/bin/env bash
# Starts the example host: ./example.sh COMMAND [ARGS...] (windows need a display: xvfb-run -a ./example.sh ...)
set -eo pipefail
here=$(cd "$(dirname "$0")" && pwd)
dotnet build "$here/BackEnd.slnx" -c Release -nologo -v q >/dev/null
export MONO_IOMAP=all PATH="$here/stubs/wsViewer:$PATH"
exec mono "$here/example/bin/Release/net48/Example.exe" "$@"
