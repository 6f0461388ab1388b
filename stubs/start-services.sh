#!/usr/bin/env bash
# Starts the local stand-ins (not the real services), as root: Azurite for Azure Table/Blob/Queue storage
# (https://devstoreaccount1.{blob,queue,table}.core.windows.net) and stubs/StoreFunctions for the store's HTTP
# functions (http://127.0.0.1:7071) and barcodeapi.org; then loads seed/seed.json. Idempotent.
# `start-services.sh stop` kills what it started (pids in stubs/.run/*.pid).
set -euo pipefail
S="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
R="$S/.run"
DLL="$S/StoreFunctions/bin/Release/net10.0/StoreFunctions.dll"

stop()
{
    for n in functions azurite; do
        if [ -f "$R/$n.pid" ]; then
            pid="$(cat "$R/$n.pid")"
            kill "$pid" 2>/dev/null || true
            for i in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
            rm -f "$R/$n.pid"
        fi
    done
}
up() { (exec 3<>"/dev/tcp/$1/$2") 2>/dev/null; }

if [ "${1:-start}" = stop ]; then
    stop
    exit 0
fi
mkdir -p "$R"

# Certificate for the storage names and barcodeapi.org, made once and trusted system-wide (.NET and curl read it).
if [ ! -f "$R/azurite.crt" ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -keyout "$R/azurite.key" -out "$R/azurite.crt" \
        -subj "/CN=devstoreaccount1.core.windows.net" \
        -addext "subjectAltName=DNS:devstoreaccount1.table.core.windows.net,DNS:devstoreaccount1.blob.core.windows.net,DNS:devstoreaccount1.queue.core.windows.net,DNS:barcodeapi.org" \
        -addext "basicConstraints=critical,CA:TRUE" -addext "keyUsage=critical,digitalSignature,keyEncipherment,keyCertSign" \
        -addext "extendedKeyUsage=serverAuth" 2>/dev/null
fi
if ! cmp -s "$R/azurite.crt" /usr/local/share/ca-certificates/alronex-local-services.crt; then
    cp "$R/azurite.crt" /usr/local/share/ca-certificates/alronex-local-services.crt
    update-ca-certificates >/dev/null 2>&1
fi

# Each name on its own loopback address; lines are only added, never changed.
for e in "127.0.0.2 devstoreaccount1.blob.core.windows.net" "127.0.0.3 devstoreaccount1.queue.core.windows.net" \
         "127.0.0.4 devstoreaccount1.table.core.windows.net" "127.0.0.5 barcodeapi.org"; do
    set -- $e
    awk -v ip="$1" -v n="$2" '$1 == ip { for (i = 2; i <= NF; i++) if ($i == n) f = 1 } END { exit !f }' /etc/hosts \
        || echo "$e" >> /etc/hosts
done

if ! up 127.0.0.4 443; then
    [ -d "$S/azurite/node_modules/azurite" ] || (cd "$S/azurite" && npm ci --no-audit --no-fund --loglevel=error)
    nohup node "$S/azurite/node_modules/azurite/dist/src/azurite.js" --blobHost 127.0.0.2 --blobPort 443 \
        --queueHost 127.0.0.3 --queuePort 443 --tableHost 127.0.0.4 --tablePort 443 \
        --cert "$R/azurite.crt" --key "$R/azurite.key" --skipApiVersionCheck --disableTelemetry \
        --location "$R/azurite" >>"$R/azurite.log" 2>&1 </dev/null &
    echo $! > "$R/azurite.pid"
fi

dotnet build "$S/StoreFunctions/StoreFunctions.csproj" -c Release -nologo -v q >"$R/build.log" 2>&1 || { cat "$R/build.log"; exit 1; }
if ! up 127.0.0.1 7071; then
    nohup dotnet "$DLL" serve "$R" >>"$R/functions.log" 2>&1 </dev/null &
    echo $! > "$R/functions.pid"
fi

for i in $(seq 60); do
    up 127.0.0.2 443 && up 127.0.0.4 443 && up 127.0.0.1 7071 && up 127.0.0.5 443 && break
    [ "$i" = 60 ] && { echo "services did not start; see $R/azurite.log and $R/functions.log"; exit 1; }
    sleep 1
done
dotnet "$DLL" seed "$S/seed/seed.json"
echo "services up: Azurite (storage) and StoreFunctions (http://127.0.0.1:7071, https://barcodeapi.org); logs in $R"
