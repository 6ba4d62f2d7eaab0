#!/usr/bin/env bash
# Installs what the project needs, builds it and runs its tests under Xvfb, on a sample network served by
# the stand-in domain controller and the WMI stand-in (see README). Run as root.
set -euo pipefail
cd "$(dirname "$0")"
bash install.sh
export OSTFINDER_NETWORK=/tmp/ostfinder-test-network
bash stubs/sample-network.sh "$OSTFINDER_NETWORK"
bash stubs/directory/start.sh
trap 'bash stubs/directory/stop.sh' EXIT
xvfb-run -a dotnet test tests/OSTFinder.Tests
