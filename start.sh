#!/usr/bin/env bash
# Starts the program under Mono with its stand-ins (see README): the domain controller serving the network
# folder named by OSTFINDER_NETWORK (without it, a sample made at /tmp/ostfinder-network) and IExplore on
# PATH. Run as root; on a machine without a display, under xvfb-run -a.
set -euo pipefail
cd "$(dirname "$0")"
if [ -z "${OSTFINDER_NETWORK:-}" ]; then
    export OSTFINDER_NETWORK=/tmp/ostfinder-network
    [ -d "$OSTFINDER_NETWORK" ] || bash stubs/sample-network.sh "$OSTFINDER_NETWORK"
fi
bash install.sh
dotnet build src/OSTFinder -v quiet -nologo
bash stubs/directory/start.sh
trap 'bash stubs/directory/stop.sh' EXIT
PATH="$PWD/stubs/bin:$PATH" mono src/OSTFinder/bin/Debug/net48/OSTFinder.exe
