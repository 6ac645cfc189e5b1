#!/bin/bash
# Stand-in for the vendor's CouchDB back end: pouchdb-server (a CouchDB-compatible server, npm) in
# memory on 127.0.0.1:5984, with the database `license`, its update handler `_design/log/_update/log`
# and, for each customer GUID given, an account whose password is that GUID.
# Usage: start.sh CUSTOMER...   Leaves the server running; its pid is in server.pid.
set -e
cd "$(dirname "$0")"
node_modules/.bin/pouchdb-server --in-memory -o 127.0.0.1 -p 5984 -n > /dev/null &
echo $! > server.pid
for i in $(seq 60); do curl -s -o /dev/null http://127.0.0.1:5984/ && break; sleep 0.5; done
put() { curl -sSf -X PUT "http://127.0.0.1:5984/$1" -H 'Content-Type: application/json' -d "$2" > /dev/null; }
put license ''
put license/_design/log '{"updates":{"log":"function (doc, req) { var newDoc = JSON.parse(req.body); newDoc._id = req.id; return [newDoc, \"ok\"]; }"}}'
for customer in "$@"; do
    put "_users/org.couchdb.user:$customer" "{\"name\":\"$customer\",\"password\":\"$customer\",\"roles\":[],\"type\":\"user\"}"
done
