#!/usr/bin/env bash
# Starts EMRAgent: builds it if needed, then runs it under Mono (MONO_IOMAP=all) from its output
# folder, under Xvfb when there is no display.
set -e
cd "$(dirname "$0")"
dotnet build 001_EMRAgent/EMRAgent.csproj -nologo -v q
cd 001_EMRAgent/bin/Debug/net48
export MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then
  mono EMRAgent.exe
else
  xvfb-run -a -s "-screen 0 1280x1024x24" mono EMRAgent.exe
fi
