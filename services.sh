#!/usr/bin/env bash
# Starts what the program needs on this machine: MariaDB, Redis and the stand-ins (stubs/).
# Loads db/ into a new database when the database is not there yet.
set -euo pipefail
cd "$(dirname "$0")"
mariadb -u root -e 'SELECT 1' >/dev/null 2>&1 || service mariadb start
redis-cli -h 127.0.0.1 ping >/dev/null 2>&1 || redis-server --bind 127.0.0.1 --daemonize yes >/dev/null
mariadb -u root -e "USE \`${DB_NAME:-inventory}\`" >/dev/null 2>&1 || db/setup.sh
