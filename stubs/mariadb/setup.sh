#!/usr/bin/env bash
# Prepares the local MariaDB server (the real MySQL server the program reads) for the program and its tests:
# starts it if it is not running, applies the server settings and the default database from
# src/Database/ServerDefault.sql, and creates the login that src/Config/config.json names (brimedex/brimedex).
# With --demo it also fills the demo accounts (stubs/mariadb/demo.sql).
set -euo pipefail
cd "$(dirname "$0")/../.."
if ! mariadb-admin ping --silent 2>/dev/null; then
  service mariadb start >/dev/null 2>&1 || (nohup mariadbd-safe >/dev/null 2>&1 &)
  for i in $(seq 1 30); do mariadb-admin ping --silent 2>/dev/null && break; sleep 1; done
fi
mariadb < src/Database/ServerDefault.sql
mariadb <<'SQL'
CREATE USER IF NOT EXISTS 'brimedex'@'localhost' IDENTIFIED BY 'brimedex';
CREATE USER IF NOT EXISTS 'brimedex'@'127.0.0.1' IDENTIFIED BY 'brimedex';
GRANT ALL PRIVILEGES ON *.* TO 'brimedex'@'localhost';
GRANT ALL PRIVILEGES ON *.* TO 'brimedex'@'127.0.0.1';
FLUSH PRIVILEGES;
SQL
if [ "${1:-}" = "--demo" ]; then
  for account in Admin demo; do
    mariadb -e "CREATE DATABASE IF NOT EXISTS \`$account\`"
    mariadb "$account" < src/Database/ServerAccount.sql
  done
  mariadb < stubs/mariadb/demo.sql
fi
