#!/usr/bin/env bash
# Installs what the scheduler needs from Debian's packages, starts MariaDB and gives it the
# database, the user of src/config.ini and the schema. It can run again on a set-up machine.
set -e
cd "$(dirname "$0")"
export DEBIAN_FRONTEND=noninteractive
apt-get update
apt-get install -y mono-complete xvfb xauth mariadb-server

if ! mysqladmin ping --silent 2>/dev/null; then
	mkdir -p /run/mysqld
	chown mysql:mysql /run/mysqld
	setsid mysqld_safe >/dev/null 2>&1 < /dev/null &
	for i in $(seq 60); do
		mysqladmin ping --silent 2>/dev/null && break
		sleep 1
	done
fi

mysql <<'SQL'
CREATE DATABASE IF NOT EXISTS scheduler;
CREATE USER IF NOT EXISTS 'scheduler'@'localhost' IDENTIFIED BY 'scheduler';
GRANT ALL ON scheduler.* TO 'scheduler'@'localhost';
SQL
mysql scheduler < src/schema.sql
