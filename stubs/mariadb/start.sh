#!/bin/bash
# Stand-in for DCI Mail's Oracle server: Debian's MariaDB in Oracle mode (sql_mode=ORACLE,
# lower_case_table_names=1, utf8mb4) on 127.0.0.1:$PORT (default 3307), data in $DATADIR
# (default /tmp/dcimail-db-$PORT). Starts it if it is not running, then (re)loads
# db/schema.sql and db/sample.sql and creates the TCP user dcimail/dcimail.
# Stop it: mariadb-admin --socket=$DATADIR/mysqld.sock -uroot shutdown
# Connection string: Server=127.0.0.1;Port=3307;User ID=dcimail;Password=dcimail;Database=mes1;CharacterSet=utf8mb4
set -e
PORT=${PORT:-3307}
DATADIR=${DATADIR:-/tmp/dcimail-db-$PORT}
HERE=$(cd "$(dirname "$0")" && pwd)
DB=$HERE/../../db
CNF=$HERE/my.cnf
SOCK=$DATADIR/mysqld.sock

sql() { mariadb --defaults-file="$CNF" --socket="$SOCK" -uroot "$@"; }
up() { sql -e 'SELECT 1' >/dev/null 2>&1; }

if ! up; then
    if [ ! -d "$DATADIR/mysql" ]; then
        mkdir -p "$DATADIR"
        mariadb-install-db --defaults-file="$CNF" --user=root --datadir="$DATADIR" \
            --skip-test-db --auth-root-authentication-method=socket >"$DATADIR/install.log" 2>&1 \
            || { cat "$DATADIR/install.log"; exit 1; }
    fi
    setsid mariadbd --defaults-file="$CNF" --user=root --datadir="$DATADIR" --port="$PORT" \
        --socket="$SOCK" --pid-file="$DATADIR/mysqld.pid" --log-error="$DATADIR/error.log" \
        </dev/null >/dev/null 2>&1 &
    PID=$!
    for i in $(seq 60); do up && break; kill -0 $PID 2>/dev/null || break; sleep 1; done
    up || { echo "MariaDB did not start on port $PORT" >&2; tail -n 20 "$DATADIR/error.log" >&2; exit 1; }
fi

sql <"$DB/schema.sql"
sql <"$DB/sample.sql"
sql -e "CREATE OR REPLACE USER 'dcimail'@'%' IDENTIFIED BY 'dcimail';
        GRANT ALL PRIVILEGES ON *.* TO 'dcimail'@'%';"
echo "Oracle stand-in (MariaDB) ready on 127.0.0.1:$PORT, data in $DATADIR"
