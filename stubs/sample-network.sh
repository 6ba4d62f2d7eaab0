#!/usr/bin/env bash
# Makes a sample of the folder that stands for the network (see README) at the path given: this machine under
# its own host name with drives C and D, and LOCALHOST, a network machine that answers ping here, with drive C.
# The .ost files are sparse, so their sizes take no disk.
set -euo pipefail
net=$1
this="$net/$(uname -n | cut -d. -f1)"
rm -rf "$net"
mkdir -p "$this/C/Users/user/Outlook" "$this/D/Mail" "$net/LOCALHOST/C/Mail"
truncate -s 5G "$this/C/Users/user/Outlook/user.ost"
truncate -s 1500000 "$this/D/Mail/archive.OST"
echo "not a data file" > "$this/D/Mail/notes.txt"
truncate -s 1G "$net/LOCALHOST/C/Mail/remote.ost"
