#!/usr/bin/env bash
# Creates the test database, builds the tests and runs them with xunit's console runner under mono and Xvfb.
# Prints "P passed, F failed" last; exits non-zero when a test fails or the run breaks.
set -euo pipefail
cd "$(dirname "$0")/.."

broken() { echo "0 passed, 1 failed"; exit 1; }   # no test ran
db/create.sh gallelin_test || broken
dotnet build tests/tests.csproj -c Release -nologo -v q || broken
packages=$(dotnet msbuild tests/tests.csproj -nologo -getProperty:NuGetPackageRoot)
runner="${packages%/}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"

export GALLELIN_TEST_DB="Host=127.0.0.1;Port=5432;Database=gallelin_test;Username=gallelin;Password=gallelin"
export MONO_IOMAP=all LANG=de_DE.UTF-8
log=$(mktemp)
set +e
xvfb-run -a mono "$runner" tests/bin/Release/net48/GalleLin.Tests.dll -nologo -noshadow -parallel none -appdomains denied 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
set -e
total=$(sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$log" | tail -n 1)
rm -f "$log"
if [ -z "$total" ]; then
  broken   # the runner did not get as far as a summary
fi
read -r t e f s <<<"$total"
echo "$((t - f - s)) passed, $((f + e)) failed"
exit "$rc"
