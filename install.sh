#!/usr/bin/env bash
# Installs, as root, the Debian packages that build, run and test the program: Mono with Windows Forms and
# its LDAP client, Xvfb, and slapd, the stand-in domain controller.
set -euo pipefail
packages="mono-devel libmono-system-windows-forms4.0-cil libmono-system-ldap4.0-cil libgdiplus xvfb xauth slapd ldap-utils"
if ! dpkg -s $packages >/dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $packages >/dev/null
fi
