#!/usr/bin/env bash
# Creates (drops first) the PostgreSQL database DBNAME on 127.0.0.1:5432, owned by user gallelin,
# loads db/schema.sql and db/seed.sql into it once per company (table prefixes f1_, f2_, f3_), then
# db/masterdaten.sql.   Usage: db/create.sh DBNAME
set -euo pipefail
db=${1:?usage: db/create.sh DBNAME}
here=$(cd "$(dirname "$0")" && pwd)

as_postgres() { PGOPTIONS="-c client_min_messages=warning" runuser -u postgres -- psql -X -q -v ON_ERROR_STOP=1 -d postgres "$@"; }

as_postgres -c "DO \$\$ BEGIN
  IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'gallelin') THEN
    CREATE ROLE gallelin LOGIN PASSWORD 'gallelin';
  END IF;
END \$\$;"
as_postgres -c "DROP DATABASE IF EXISTS \"$db\" WITH (FORCE)"
as_postgres -c "CREATE DATABASE \"$db\" OWNER gallelin TEMPLATE template0 ENCODING 'UTF8' LC_COLLATE 'C.UTF-8' LC_CTYPE 'C.UTF-8'"

export PGPASSWORD=gallelin PGCLIENTENCODING=UTF8
for firma in f1_ f2_ f3_; do
  sed "s/f1_/$firma/g" "$here/schema.sql" "$here/seed.sql" | psql -X -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -p 5432 -U gallelin -d "$db"
done
psql -X -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -p 5432 -U gallelin -d "$db" -f "$here/masterdaten.sql"
