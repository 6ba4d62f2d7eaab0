#!/usr/bin/env bash
# Stand-in for the domain controller (Active Directory): stops the slapd that start.sh started.
pidfile=/tmp/ostfinder-directory/slapd.pid
if [ -f "$pidfile" ]; then
    pid=$(cat "$pidfile")
    kill "$pid" 2>/dev/null || true
    for _ in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
fi
exit 0
