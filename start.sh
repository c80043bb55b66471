#!/usr/bin/env bash
# Serves TestFormatApp at http://127.0.0.1:8080/ and the FormatText example at /example/, with the
# SQL Server stand-in on 127.0.0.1:1433 (data in $DB). Build first; Ctrl-C stops all three.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
app=$here/TestFormatApp/src
run=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
dotnet "$here/stubs/SqlServer/bin/Debug/SqlServer.dll" "$app/App_Data/dbTestFormatApp.sql" "${DB:-$app/App_Data/dbTestFormatApp.db}" &
fastcgi-mono-server4 /applications=/:"$app",/example:"$here/FormatTextBox/example" /socket=tcp:127.0.0.1:9000 &
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log stderr;
events {}
http {
    access_log off;
    client_body_temp_path $run;
    server {
        listen 127.0.0.1:8080;
        location / {
            rewrite ^(.*/)$ \$1Default.aspx;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
nginx -c "$run/nginx.conf" -e stderr &
echo "TestFormatApp: http://127.0.0.1:8080/  FormatText example: http://127.0.0.1:8080/example/"
wait
