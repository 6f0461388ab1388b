#!/usr/bin/env bash
# Builds everything and runs the tests against this machine's stand-in services (run as root).
set -euo pipefail
cd "$(dirname "$0")"
bash stubs/start-services.sh
trap 'bash stubs/start-services.sh stop' EXIT
dotnet test alroNex.sln
