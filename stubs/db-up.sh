#!/usr/bin/env bash
# Stand-in for the host's database: a local PostgreSQL with role and database pos (password pos),
# the table of sql/POS_INTERFACE.sql and row 812 pointing at the invoice platform stand-in on this
# machine. Safe to run again; it puts row 812 back.
set -euo pipefail
cd "$(dirname "$0")/.."
if ! command -v pg_lsclusters >/dev/null; then
    apt-get update && apt-get install -y postgresql
fi
read -r ver name _ < <(pg_lsclusters -h | head -n 1) || true
if [ -z "${ver:-}" ]; then
    ver=$(ls /usr/lib/postgresql | sort -V | tail -n 1); name=main
    pg_createcluster "$ver" "$name"
fi
pg_ctlcluster "$ver" "$name" status >/dev/null || pg_ctlcluster "$ver" "$name" start
(cd / && runuser -u postgres -- psql -v ON_ERROR_STOP=1 -q) <<'SQL'
SELECT 'CREATE ROLE pos LOGIN PASSWORD ''pos''' WHERE NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'pos')\gexec
SELECT 'CREATE DATABASE pos OWNER pos' WHERE NOT EXISTS (SELECT FROM pg_database WHERE datname = 'pos')\gexec
SQL
pos_psql() { PGPASSWORD=pos PGOPTIONS="-c client_min_messages=warning" psql -h 127.0.0.1 -U pos -d pos -v ON_ERROR_STOP=1 -q "$@"; }
pos_psql -f sql/POS_INTERFACE.sql
pos_psql -v name=发票冲红 -v url='http://127.0.0.1:5812/api?' -v val1=http://127.0.0.1:5812/token \
    -v appkey=POS001 -v appsecret=secret -v val2=TAG01 -v val3=ENT001 <<'SQL'
INSERT INTO POS_INTERFACE (ID, NAME, APPKEY, APPSECRET, URL, VAL1, VAL2, VAL3, VAL4)
VALUES (812, :'name', :'appkey', :'appsecret', :'url', :'val1', :'val2', :'val3', '')
ON CONFLICT (ID) DO UPDATE SET NAME = EXCLUDED.NAME, APPKEY = EXCLUDED.APPKEY,
    APPSECRET = EXCLUDED.APPSECRET, URL = EXCLUDED.URL, VAL1 = EXCLUDED.VAL1,
    VAL2 = EXCLUDED.VAL2, VAL3 = EXCLUDED.VAL3, VAL4 = EXCLUDED.VAL4;
SQL
