#!/usr/bin/env bash
# Stand-in for the domain controller (Active Directory): starts Debian's slapd on 127.0.0.1 port 389 with one
# computer entry per subfolder of the network folder named by OSTFINDER_NETWORK, makes the name RootDSE resolve
# to this machine, and waits until slapd answers. stop.sh ends it.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
run=/tmp/ostfinder-directory
: "${OSTFINDER_NETWORK:?OSTFINDER_NETWORK must name the network folder}"
"$here/stop.sh"
rm -rf "$run" && mkdir -p "$run/db"
cp "$here/slapd.conf" "$here/ad.schema" "$run/"
cd "$run"
printf 'dn:\ndNSHostName: localhost\n' > rootdse.ldif
{
    printf 'dn: dc=example,dc=com\nobjectClass: dcObject\nobjectClass: organization\ndc: example\no: example\n\n'
    for folder in "$OSTFINDER_NETWORK"/*/; do
        name=$(basename "$folder")
        printf 'dn: cn=%s,dc=example,dc=com\nobjectClass: computer\ncn: %s\ndNSHostName: %s\n\n' "$name" "$name" "$name"
    done
} > data.ldif
slapadd -q -f slapd.conf -l data.ldif
# Mono's System.DirectoryServices connects to a host named RootDSE.
grep -qw RootDSE /etc/hosts || echo "127.0.0.1 RootDSE" >> /etc/hosts
slapd -f slapd.conf -h ldap://127.0.0.1:389/
for _ in $(seq 100); do
    ldapsearch -x -H ldap://127.0.0.1 -b "" -s base >/dev/null 2>&1 && exit 0
    sleep 0.1
done
echo "slapd did not answer" >&2
exit 1
