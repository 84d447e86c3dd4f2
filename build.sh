#!/bin/sh
# ./build.sh          builds everything
# ./build.sh test     builds everything and runs the tests under Xvfb
# ./build.sh obrovik [Left|Right|Top|Bottom|Client|Dialog]   opens the ObroVik example
# ./build.sh excelsms opens the ExcelSMS example against the SMS service stand-in
set -e
cd "$(dirname "$0")"
dotnet build Projects.sln -c Release -nologo -v q

# Runs a window program on the display there is, else under Xvfb.
gui() {
  if [ -n "$DISPLAY" ]; then "$@"; else xvfb-run -a "$@"; fi
}

case "$1" in
  test)
    runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
    results=tests/bin/results.xml
    rc=0
    gui mono "$runner" tests/bin/Release/net48/Tests.dll -parallel none -xml "$results" || rc=$?
    passed=$(sed -n 's/.*<assembly [^>]* passed="\([0-9]*\)".*/\1/p' "$results")
    failed=$(sed -n 's/.*<assembly [^>]* failed="\([0-9]*\)".*/\1/p' "$results")
    echo "Tests: ${passed:-0} passed, ${failed:-0} failed"
    exit $rc
    ;;
  obrovik)
    gui mono ObroVik/example/bin/Release/net48/ObroVik.Example.exe ${2:-Left}
    ;;
  excelsms)
    mono stubs/SmsService/bin/Release/net48/SmsService.exe &
    service=$!
    sleep 2
    gui mono ExcelSMS/example/bin/Release/net48/ExcelSMS.Example.exe || true
    kill $service
    ;;
esac
