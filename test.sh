#!/usr/bin/env bash
# Builds the solution (Release) and runs every test assembly under Mono and Xvfb.
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Security.sln -c Release -v:q -nologo || { echo "build failed"; exit 1; }
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
rm -rf test-output; mkdir -p test-output
passed=0; failed=0; status=0
for proj in tests/*.Tests; do
    name=$(basename "$proj")
    dll="$proj/bin/Release/net48/$name.dll"
    timeout 1200 xvfb-run -a mono "$runner" "$dll" -noshadow -xml "test-output/$name.xml"; rc=$?
    # Mono's libgdiplus can abort in a finalizer (seen: a double free deleting a font once a
    # suite had finished), so a runner killed by a signal runs once more.
    if [ "$rc" -gt 128 ]; then
        echo "$name: runner killed (exit $rc), run once more"; rm -f "test-output/$name.xml"
        timeout 1200 xvfb-run -a mono "$runner" "$dll" -noshadow -xml "test-output/$name.xml"; rc=$?
    fi
    [ "$rc" -eq 0 ] || status=1
    [ -f "test-output/$name.xml" ] || { status=1; continue; }
    p=$(grep -o 'passed="[0-9]*"' "test-output/$name.xml" | head -1 | tr -dc 0-9)
    f=$(grep -o 'failed="[0-9]*"' "test-output/$name.xml" | head -1 | tr -dc 0-9)
    e=$(grep -o 'errors="[0-9]*"' "test-output/$name.xml" | head -1 | tr -dc 0-9)
    passed=$((passed + ${p:-0})); failed=$((failed + ${f:-0} + ${e:-0}))
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ] && [ "$passed" -gt 0 ] || status=1
exit $status
