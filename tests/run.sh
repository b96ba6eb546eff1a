#!/bin/bash
# The launcher's job and its two error paths, each on a copy of the built exe in a fresh app folder.
cd "$(dirname "$0")/.." && dotnet build -v q src/KnowGodMoreLauncher || exit 1
exe=$PWD/src/KnowGodMoreLauncher/bin/Debug/net48/KnowGodMoreLauncher.exe
passed=0 failed=0

# launch FROM [SCRIPT]: starts it from FROM, SCRIPT as launch.ps1; closes its dialog; sets app, dialog, rc.
launch() {
  app=$(mktemp -d) && cp "$exe" "$app" && dialog=no
  [ -z "$2" ] || echo "$2" > "$app/launch.ps1"
  (cd "$1" && exec mono "$app/KnowGodMoreLauncher.exe") & pid=$!
  for i in $(seq 100); do
    id=$(xdotool search --onlyvisible --name '^Know God More$' | head -1)
    [ -n "$id" ] && dialog=yes && xdotool windowfocus --sync "$id" key Return && break
    kill -0 $pid 2>/dev/null || break
    sleep 0.2
  done
  wait $pid; rc=$?
}
result() {
  if eval "$2"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1 (exit $rc, dialog $dialog)"; fi
}

launch stubs '(Get-Location).Path > ran.txt'
for i in $(seq 60); do [ -s "$app/ran.txt" ] && break; sleep 0.5; done
result "PowerShell runs launch.ps1 in the app folder" '[ $rc = 0 ] && [ $dialog = no ] && [ "$(cat "$app/ran.txt")" = "$app" ]'
launch stubs
result "no launch.ps1: dialog, exit 1" '[ $rc = 1 ] && [ $dialog = yes ]'
launch . '(Get-Location).Path > ran.txt'
result "no PowerShell: dialog, exit 1, launch.ps1 not run" '[ $rc = 1 ] && [ $dialog = yes ] && [ ! -e "$app/ran.txt" ]'

echo "$passed passed, $failed failed"
[ $failed = 0 ]
