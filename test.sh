#!/usr/bin/env bash
# Builds every part and runs all tests under Mono and Xvfb. The shop's database (MariaDB, with
# 002_DotNetInterfaceUtilities/sql/schema.sql) must be running: .ci/run sets it up.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build BackEnd.slnx -c Release -nologo -v q
export MONO_IOMAP=all PATH="$PWD/stubs/wsViewer:$PATH"
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
set +e
xvfb-run -a mono "$runner" tests/bin/Release/net48/Tests.dll -noshadow -parallel none | tee /tmp/backend-tests.log
status=${PIPESTATUS[0]}
set -e
# the closing line in the plain form: N passed, N failed
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' /tmp/backend-tests.log | tail -1 |
    awk '{ print "tests: " ($1 - $2 - $3 - $4) " passed, " ($2 + $3) " failed, " $4 " skipped" }'
exit $status
