#!/usr/bin/env bash
# Installs what the tests need (Debian, as root), starts MariaDB with the calrazo schema and Xvfb
# for the Save dialog, then builds and runs the tests.
set -euo pipefail
cd "$(dirname "$0")"
export DEBIAN_FRONTEND=noninteractive
apt-get update -qq
apt-get install -y -qq mono-complete mariadb-server xvfb xdotool >/dev/null
service mariadb start
mariadb < src/calrazo.sql
pgrep -x Xvfb >/dev/null || { Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 & sleep 2; }
export DISPLAY=:99 MONO_IOMAP=all
dotnet test tests
