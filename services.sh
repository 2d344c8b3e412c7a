#!/usr/bin/env bash
# Starts what the program needs on this machine: MariaDB, Redis and the stand-ins (stubs/PlatformServices: the Authorize
# service on 127.0.0.1:5101 and the HMS service on 127.0.0.1:5102). Loads db/ into a new database when it is not there yet.
set -euo pipefail
cd "$(dirname "$0")"
mariadb -u root -e 'SELECT 1' >/dev/null 2>&1 || service mariadb start
redis-cli -h 127.0.0.1 ping >/dev/null 2>&1 || redis-server --bind 127.0.0.1 --save '' --daemonize yes >/dev/null
mariadb -u root -e "USE \`${DB_NAME:-inventory}\`" >/dev/null 2>&1 || db/setup.sh
if ! curl -s -o /dev/null http://127.0.0.1:5101/Common/ListOrganizationConfig; then
  nohup dotnet run --project stubs/PlatformServices > /tmp/platform-services.log 2>&1 &
  for i in $(seq 120); do curl -s -o /dev/null http://127.0.0.1:5101/Common/ListOrganizationConfig && break; sleep 1; done
fi
