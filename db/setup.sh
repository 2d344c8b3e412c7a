#!/usr/bin/env bash
# Creates the inventory database and its user on the local MariaDB, then loads every .sql file in db/ in name order
# (tables and stored procedures, one file a module). DB_NAME names another database (the default is inventory).
set -euo pipefail
cd "$(dirname "$0")"
DB_NAME="${DB_NAME:-inventory}"
mariadb -u root <<SQL
DROP DATABASE IF EXISTS \`$DB_NAME\`;
CREATE DATABASE \`$DB_NAME\` CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'inventory'@'127.0.0.1' IDENTIFIED BY 'inventory';
CREATE USER IF NOT EXISTS 'inventory'@'localhost' IDENTIFIED BY 'inventory';
GRANT ALL ON \`$DB_NAME\`.* TO 'inventory'@'127.0.0.1';
GRANT ALL ON \`$DB_NAME\`.* TO 'inventory'@'localhost';
SQL
for f in *.sql; do
  mariadb -u root "$DB_NAME" < "$f"
done
