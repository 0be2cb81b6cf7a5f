#!/usr/bin/env bash
# Builds the back office and serves it on http://127.0.0.1:PORT/ (default 8080): fastcgi-mono-server4
# behind nginx, and the middle-platform and WeChat API stand-ins, all in the background. "./start.sh stop" stops what it started.
set -e
root=$(cd "$(dirname "$0")" && pwd)
run="$root/.run"
mkdir -p "$run/tmp"

stop() {
    [ -f "$run/nginx.pid" ] && kill "$(cat "$run/nginx.pid")" 2>/dev/null || true
    [ -f "$run/fastcgi.pid" ] && kill "$(cat "$run/fastcgi.pid")" 2>/dev/null || true
    [ -f "$run/middleplatform.pid" ] && kill "$(cat "$run/middleplatform.pid")" 2>/dev/null || true
    [ -f "$run/weixinapi.pid" ] && kill "$(cat "$run/weixinapi.pid")" 2>/dev/null || true
    rm -f "$run"/*.pid
}

if [ "$1" = stop ]; then
    stop
    exit 0
fi

port=${1:-8080}
fcgi=$((port + 1))
stop
dotnet build "$root/src/MIDENIA.App.BMC.UI.csproj" -v q -nologo
dotnet build "$root/stubs/MiddlePlatform/MiddlePlatform.csproj" -v q -nologo
dotnet build "$root/stubs/WeiXinApi/WeiXinApi.csproj" -v q -nologo

# The middle-platform stand-in listens at the address Web.config gives the program, with the shops' trades of its data file.
middle=$(sed -n 's/.*key="MiddlePlatformUrl" value="\([^"]*\)".*/\1/p' "$root/src/Web.config")
nohup mono "$root/stubs/MiddlePlatform/bin/Debug/net48/MiddlePlatform.exe" "$middle" "$run/middleplatform.json" "$root/stubs/MiddlePlatform/trades.json" > "$run/middleplatform.log" 2>&1 &
echo $! > "$run/middleplatform.pid"

# The WeChat API stand-in answers at the WeiXinApiUrl of Web.config with the followers of its data file.
weixin=$(sed -n 's/.*key="WeiXinApiUrl" value="\([^"]*\)".*/\1/p' "$root/src/Web.config")
nohup mono "$root/stubs/WeiXinApi/bin/Debug/net48/WeiXinApi.exe" "$weixin" "$root/stubs/WeiXinApi/followers.json" "$run/weixin-kept.json" > "$run/weixinapi.log" 2>&1 &
echo $! > "$run/weixinapi.pid"

cat > "$run/nginx.conf" <<CONF
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 64; }
http {
    access_log off;
    client_body_temp_path $run/tmp/body;
    proxy_temp_path $run/tmp/proxy;
    fastcgi_temp_path $run/tmp/fastcgi;
    uwsgi_temp_path $run/tmp/uwsgi;
    scgi_temp_path $run/tmp/scgi;
    server {
        listen 127.0.0.1:$port;
        root $root/src;
        location / {
            fastcgi_pass 127.0.0.1:$fcgi;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF

cd "$root/src"
nohup fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:$fcgi > "$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"
nginx -p "$run" -c "$run/nginx.conf"

# The first request starts the application and compiles its views.
for i in $(seq 1 120); do
    if curl -s -o /dev/null -f "http://127.0.0.1:$port/Login/Login"; then
        echo "Serving on http://127.0.0.1:$port/ (./start.sh stop to stop)"
        exit 0
    fi
    sleep 1
done
echo "The program did not answer on port $port; see $run/fastcgi.log" >&2
exit 1
