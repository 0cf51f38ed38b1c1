#!/bin/bash
# Runs each job of the built program against rclone serving a temporary folder tree.
T=$(mktemp -d)
dotnet build src -o "$T/bin" >/dev/null || exit 1
mkdir -p "$T/d/A/Sub Dir" "$T/d/B" && echo x >"$T/d/B/f.txt"
export SKYDRIVE_URL=http://127.0.0.1:18080/
rclone serve webdav --addr 127.0.0.1:18080 --user u --pass p "$T/d" 2>/dev/null & RCLONE=$!
for i in {1..50}; do (: >/dev/tcp/127.0.0.1/18080) 2>/dev/null && break; sleep 0.2; done
PASSED=0 FAILED=0
check() # name, expected output (a glob), arguments
{
    NAME=$1 EXPECTED=$2; shift 2
    OUT=$(dotnet "$T/bin/dumpurls.dll" "$@" | sort)
    if [[ $OUT == $EXPECTED ]]; then PASSED=$((PASSED+1)); else FAILED=$((FAILED+1)); echo "FAIL $NAME: $OUT"; fi
}
check usage "*Please run command*" u
check list "${SKYDRIVE_URL}A/
${SKYDRIVE_URL}A/Sub%20Dir/
${SKYDRIVE_URL}B/" u p
check login "Error: Wrong user name or password!" u x
kill $RCLONE; wait $RCLONE
check down "Error: *" u p
rm -rf "$T"
echo "$PASSED passed, $FAILED failed"
[ $FAILED = 0 ]
