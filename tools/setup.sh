#!/bin/sh
# Installs what a new Debian machine lacks: Mono with its Facades and Windows Forms, a Chinese font,
# Mono.Data.Sqlite, Xvfb, and Debian's snmpd and snmp tools (the device stand-ins and snmptrap).
set -e
missing=
for pkg in mono-complete libmono-sqlite4.0-cil fonts-wqy-microhei xvfb xauth snmpd snmp; do
    dpkg -s "$pkg" >/dev/null 2>&1 || missing="$missing $pkg"
done
if [ -n "$missing" ]; then
    export DEBIAN_FRONTEND=noninteractive
    apt-get update -q
    apt-get install -y -q --no-install-recommends $missing
fi
# the packaged snmpd is not wanted as a service: the stand-ins own port 161 on their addresses
if command -v systemctl >/dev/null 2>&1; then systemctl stop snmpd 2>/dev/null || true; fi
