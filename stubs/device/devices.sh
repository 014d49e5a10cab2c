#!/bin/sh
# Starts or stops the HFC device stand-ins: one Debian snmpd a config of this folder, each on
# the loopback address its agentaddress line names (port 161, so run as root).
# usage: stubs/device/devices.sh start|stop
dir=$(cd "$(dirname "$0")" && pwd)
run=/tmp/hfc-devices
case "$1" in
start)
    "$0" stop
    for conf in "$dir"/*.conf; do
        name=$(basename "$conf" .conf)
        mkdir -p "$run/$name"
        SNMP_PERSISTENT_DIR="$run/$name" MIBS= snmpd -C -c "$conf" -p "$run/$name.pid" -Lf "$run/$name.log" -r 2>/dev/null
    done
    sleep 1
    ;;
stop)
    for pid in "$run"/*.pid; do
        [ -f "$pid" ] && kill "$(cat "$pid")" 2>/dev/null && rm -f "$pid"
    done
    sleep 0.5
    ;;
*)
    echo "usage: $0 start|stop"; exit 1
    ;;
esac
