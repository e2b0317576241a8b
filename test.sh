#!/usr/bin/env bash
# Builds every part and runs all tests under Mono and Xvfb. The shop's database (MariaDB, with
# 002_DotNetInterfaceUtilities/sql/schema.sql) must be running: .ci/run sets it up.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build BackEnd.slnx -c Release -nologo -v q
export MONO_IOMAP=all PATH="$PWD/stubs/wsViewer:$PATH"
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
log=$(mktemp)
status=0
# the windows with background workers each in a process of their own: Mono's WinForms posts the workers' results
# to the first thread that made a WinForms context, and a program has one UI thread, the tests several
for selection in "-class Tests.OrderFormTests" "-class Tests.PartialVehicleTests" "-noclass Tests.OrderFormTests -noclass Tests.PartialVehicleTests -noclass Tests.UpdateCheckerTests"; do
    xvfb-run -a mono "$runner" tests/bin/Release/net48/Tests.dll -noshadow -noappdomain -parallel none $selection | tee -a "$log" || status=1
done
# the version check reaches the update server's stand-in through the proxy setting
http_proxy=http://127.0.0.1:8650 xvfb-run -a mono "$runner" tests/bin/Release/net48/Tests.dll -noshadow -noappdomain -parallel none -class Tests.UpdateCheckerTests | tee -a "$log" || status=1
# the closing line in the plain form: N passed, N failed
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$log" |
    awk '{ t += $1; e += $2; f += $3; s += $4 } END { print "tests: " (t - e - f - s) " passed, " (e + f) " failed, " s " skipped" }'
exit $status
