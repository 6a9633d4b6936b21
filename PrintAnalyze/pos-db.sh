#!/usr/bin/env bash
# Starts MariaDB as the POS database of the kitchen print analysis and loads pos.sql.
#   bash PrintAnalyze/pos-db.sh <data folder> <port>     (stop: kill $(cat <data folder>/mariadbd.pid))
# PrintAnalyze reads the server's @@version as "x/11.0.3/y": the version string is set so.
set -e
here=$(cd "$(dirname "$0")" && pwd)
dir=$(mkdir -p "$1" && cd "$1" && pwd)
port=$2
[ -d "$dir/data/mysql" ] || mariadb-install-db --no-defaults --datadir="$dir/data" --user="$(id -un)" --auth-root-authentication-method=normal > "$dir/install.log" 2>&1
mariadbd --no-defaults --datadir="$dir/data" --socket="$dir/sock" --pid-file="$dir/mariadbd.pid" --port="$port" --bind-address=127.0.0.1 \
  --user="$(id -un)" --character-set-server=utf8mb4 --old-mode=NO_NULL_COLLATION_IDS --skip-log-bin "--version=$(mariadbd --version | awk '{print $3}')/11.0.3/APP31" \
  > "$dir/mariadbd.log" 2>&1 &
for i in $(seq 60); do mariadb --socket="$dir/sock" -uroot -e 'select 1' > /dev/null 2>&1 && break; sleep 0.5; done
mariadb --socket="$dir/sock" -uroot < "$here/pos.sql"
