#!/usr/bin/env bash
# Installs what the page needs, builds its library, starts MariaDB and serves the page at
# http://127.0.0.1:8080/addRedeemManagementPayment.aspx until stopped.
set -e
cd "$(dirname "$0")"
need=""
for package in mono-fastcgi-server4 mono-devel nginx-light mariadb-server; do
    dpkg -s "$package" >/dev/null 2>&1 || need="$need $package"
done
if [ -n "$need" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $need
fi
dotnet build lib -nologo -v q

run=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; wait; rm -rf "$run"' EXIT
if ! mysqladmin ping >/dev/null 2>&1; then
    mkdir -p /run/mysqld && chown mysql: /run/mysqld
    mariadbd --user=mysql --bind-address=127.0.0.1 &
    until mysqladmin ping >/dev/null 2>&1; do sleep 1; done
fi
mysql -e "CREATE DATABASE IF NOT EXISTS pos; CREATE USER IF NOT EXISTS pos@localhost IDENTIFIED BY 'pos';
          GRANT ALL ON pos.* TO pos@localhost;"
mysql pos < sql/schema.sql

cat > "$run/nginx.conf" <<CONF
pid nginx.pid;
error_log stderr;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:8080;
        root $PWD/src;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 &
nginx -p "$run" -c nginx.conf -g "daemon off;" &
wait
