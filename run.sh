#!/usr/bin/env bash
# Builds the site, then serves src/ at http://127.0.0.1:PORT/Default.aspx (default port 8080):
# Debian's fastcgi-mono-server4 on a unix socket of its own, behind nginx. Ctrl+C or a signal
# stops both.
set -euo pipefail
cd "$(dirname "$0")"
nPort="${1:-8080}"
strRoot="$PWD/src"

dotnet build src

strWork="$(mktemp -d)"
mkdir -p "$strWork/logs"
# nginx's workers run as this user, so that they may open the FastCGI server's socket.
cat > "$strWork/nginx.conf" <<CONF
user $(id -un) $(id -gn);
pid $strWork/nginx.pid;
error_log $strWork/logs/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $strWork/body;
    proxy_temp_path $strWork/proxy;
    fastcgi_temp_path $strWork/fastcgi;
    uwsgi_temp_path $strWork/uwsgi;
    scgi_temp_path $strWork/scgi;
    server {
        listen 127.0.0.1:$nPort;
        root $strRoot;
        index Default.aspx;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass unix:$strWork/fastcgi.sock;
        }
    }
}
CONF

lPids=""
stop()
{
    kill $lPids 2>/dev/null || true
    wait 2>/dev/null || true
    rm -rf "$strWork"
}
trap stop EXIT
trap 'exit 0' INT TERM

fastcgi-mono-server4 --applications=/:"$strRoot" --socket=unix:"$strWork/fastcgi.sock" &
lPids="$!"
nginx -p "$strWork" -e "$strWork/logs/error.log" -c "$strWork/nginx.conf" -g "daemon off;" &
lPids="$lPids $!"
echo "Serving http://127.0.0.1:$nPort/Default.aspx"
wait
