#!/usr/bin/env bash
# Installs what the project needs (Mono, MariaDB and RabbitMQ from Debian's packages), starts the
# two servers on this machine, builds the solution and runs every test under Mono. Safe to run again.
set -euo pipefail
cd "$(dirname "$0")/.."

packages="mono-complete libmono-messaging-rabbitmq4.0-cil mariadb-server rabbitmq-server"
if ! dpkg -s $packages >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $packages
fi

# MariaDB: the helpers' SQL uses [bracketed] names, which MSSQL mode reads.
service mariadb start >/dev/null || service mariadb restart
mysql -e "SET GLOBAL sql_mode='MSSQL';
  CREATE DATABASE IF NOT EXISTS messagemanager_test;
  CREATE USER IF NOT EXISTS 'messagemanager'@'127.0.0.1' IDENTIFIED BY 'messagemanager';
  GRANT ALL ON messagemanager_test.* TO 'messagemanager'@'127.0.0.1';"

# RabbitMQ: Mono's System.Messaging hands its queues to it on localhost.
service rabbitmq-server status >/dev/null 2>&1 || service rabbitmq-server start
for i in $(seq 1 60); do rabbitmqctl -q status >/dev/null 2>&1 && break; sleep 1; done

export MONO_IOMAP=all
dotnet build
dotnet test --no-build
