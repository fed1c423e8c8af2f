#!/bin/bash
# Stand-in for the host's web server: builds the module into the host's site (stubs/site), then
# serves it with Mono's FastCGI server behind nginx on http://127.0.0.1:PORT (first argument, 8080).
set -e
here=$(cd "$(dirname "$0")" && pwd)
port=${1:-8080}
run=/tmp/welririx-site-$port
dotnet build "$here/../src" -v q -nologo
mkdir -p "$run"
cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
events {}
http {
	access_log off;
	client_body_temp_path $run;
	server {
		listen 127.0.0.1:$port;
		root $here/site;
		location / {
			index Popup.aspx;
			include /etc/nginx/fastcgi_params;
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_param PATH_INFO "";
			fastcgi_pass 127.0.0.1:$((port + 1));
		}
	}
}
CONF
trap 'kill $(jobs -p) 2>/dev/null' EXIT
trap 'exit' INT TERM
fastcgi-mono-server4 /applications=/:"$here/site" /socket=tcp:127.0.0.1:$((port + 1)) &
nginx -e stderr -c "$run/nginx.conf" -g 'daemon off;' &
echo "Serving http://127.0.0.1:$port/Popup.aspx?applet=StockAreaPopupApplet&user=ann"
wait
