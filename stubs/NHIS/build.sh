#!/usr/bin/env bash
# Stand-in written for this project: builds the NHIS stand-ins (WebService.c for the NHIS
# "WebService.dll" native library, ClientProxy.c for SoftForum's ClientProxy program) with gcc
# and puts them where EMRAgent under Mono finds them:
#
#   <out>/libWebService.so            Mono's DllImport("WebService.dll") probes libWebService.so
#                                     in the folder of EMRAgent.exe
#   <out>/qr_tokens.txt               the token table, read beside the library
#   <out>/ClientProxy/ClientProxy.exe native, so Mono lists it as "ClientProxy";
#                                     ini: [NHISLink] XecureProxyClientPath=ClientProxy/ClientProxy.exe
#
# Usage: stubs/NHIS/build.sh [out folder]   (default: 001_EMRAgent/bin/Debug/net48)
set -e
here="$(cd "$(dirname "$0")" && pwd)"
out="${1:-$here/../../001_EMRAgent/bin/Debug/net48}"
mkdir -p "$out/ClientProxy"
gcc -shared -fPIC -O2 -Wall -Wextra -o "$out/libWebService.so" "$here/WebService.c" -ldl -lpthread
gcc -O2 -Wall -Wextra -o "$out/ClientProxy/ClientProxy.exe" "$here/ClientProxy.c"
cp "$here/qr_tokens.txt" "$out/qr_tokens.txt"
echo "NHIS stand-ins built into $(cd "$out" && pwd)"
