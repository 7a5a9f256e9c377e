#!/usr/bin/env bash
# Starts the clinic's EMR server stand-in (stubs/EMRServer, stopped again on exit) and EMRAgent:
# builds if needed, then runs EMRAgent under Mono (MONO_IOMAP=all) from its output folder, under
# Xvfb when there is no display.
#   ./start.sh [OsstemOneClick|Dentweb]   also sets that chart kind in the output folder's EMRAgent.ini
set -e
cd "$(dirname "$0")"
root=$(pwd)
out=001_EMRAgent/bin/Debug/net48

dotnet build EMRAgent.sln -nologo -v q
bash stubs/NHIS/build.sh "$out" >/dev/null
# DentWeb.cs checks "C:\Program Files (x86)\DentWeb\DentWebMedia.exe" as one file name in the start
# folder, and Mono starts it as /Program Files (x86)/DentWeb/DentWebMedia.exe.
ln -sf "$root/stubs/DentWebMedia/bin/Debug/net48/DentWebMedia.exe" "$out/C:\\Program Files (x86)\\DentWeb\\DentWebMedia.exe"
mkdir -p "/Program Files (x86)" && ln -sfn "$root/stubs/DentWebMedia/bin/Debug/net48" "/Program Files (x86)/DentWeb"
export PATH="$root/stubs/netsh:$PATH"

case "${1:-}" in
  OsstemOneClick) port=8081 ;;
  Dentweb) port=1436 ;;
  "") ;;
  *) echo "usage: $0 [OsstemOneClick|Dentweb]"; exit 2 ;;
esac
if [ -n "${1:-}" ]; then
  awk -v prog="$1" -v port="$port" '/^\[/ {sec=$0}
    sec=="[Hosptal]" && /^EMRProgram=/ {$0="EMRProgram=" prog}
    sec=="[EMRServer]" && /^Port=/ {$0="Port=" port} {print}' "$out/EMRAgent.ini" > "$out/EMRAgent.ini.new"
  mv "$out/EMRAgent.ini.new" "$out/EMRAgent.ini"
fi

dotnet stubs/EMRServer/bin/Debug/net10.0/EMRServer.dll --quiet --data "$root/$out/EMRServer" &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 3

cd "$out"
export MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then
  mono EMRAgent.exe
else
  xvfb-run -a -s "-screen 0 1280x1024x24" mono EMRAgent.exe
fi
