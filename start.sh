#!/usr/bin/env bash
# Builds and starts the site on http://127.0.0.1:8080 with what it needs: PostgreSQL, the mail stand-in, fastcgi-mono-server4, nginx.
set -e
cd "$(dirname "$0")"
pg_ctlcluster 15 main start &>/dev/null || true
su postgres -c "psql -qc \"CREATE ROLE meddeliver LOGIN PASSWORD 'meddeliver'\"" 2>/dev/null || true
su postgres -c "createdb -O meddeliver meddeliver" 2>/dev/null || true
C=/usr/local/share/ca-certificates/meddeliver-mail.crt K=/etc/ssl/private/meddeliver-mail.key
if [ ! -f $C ]; then
    mkdir -p /etc/ssl/private
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -keyout $K -out $C -subj /CN=localhost -addext subjectAltName=DNS:localhost 2>/dev/null
    update-ca-certificates > /dev/null
fi
pkill -f stubs/mail_server.py || true
nohup /usr/bin/python3 stubs/mail_server.py $C $K /tmp/meddeliver-mail > /tmp/meddeliver-mail.log 2>&1 &
dotnet build src -v q -nologo
pkill -f fastcgi-mono-server4 || true
nginx -p "$PWD" -e /tmp/meddeliver-nginx.log -c nginx.conf -s stop 2>/dev/null || true
nohup fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 > /tmp/meddeliver-mono.log 2>&1 &
nginx -p "$PWD" -e /tmp/meddeliver-nginx.log -c nginx.conf
for i in $(seq 60); do curl -sf http://127.0.0.1:8080/api/Medicines > /dev/null && exit 0; sleep 2; done
echo "the site did not answer: see /tmp/meddeliver-mono.log" >&2; exit 1
