#!/usr/bin/env bash
# Starts the TalvoDex backend stand-in and the app in the phone stand-in, on this machine.
# Usage: stubs/run.sh [PORT [SERVER-SETTINGS...]]   then type the commands the host prints (or pipe them in from a file).
set -euo pipefail
cd "$(dirname "$0")/.."
PORT="${1:-5080}"
shift || true
dotnet build stubs/TalvoDexServer -v q -nologo >/dev/null
dotnet build stubs/TalvoDex.Mobile.Host -v q -nologo >/dev/null
dotnet stubs/TalvoDexServer/bin/Debug/net10.0/TalvoDexServer.dll --port "$PORT" "$@" >/tmp/talvodex-server.log 2>&1 &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
for _ in $(seq 50); do (echo > "/dev/tcp/127.0.0.1/$PORT") 2>/dev/null && break; sleep 0.2; done
export ServerConfigs__0__EndPointConfiguration__PrimaryEndPointFormat="http://127.0.0.1:$PORT/{0}/api/{1}/{2}"
export PaymentProviderSettings__Wompi__Urls__TokenizeCardUrl="http://127.0.0.1:$PORT/gateway/wompi/v1/tokens/cards"
export PaymentProviderSettings__Wompi__Urls__AcceptanceTokenUrl="http://127.0.0.1:$PORT/gateway/wompi/v1/merchants/"
export TALVODEX_APPDATA="${TALVODEX_APPDATA:-$HOME/.talvodex-mobile}"
dotnet stubs/TalvoDex.Mobile.Host/bin/Debug/net10.0/TalvoDex.Mobile.Host.dll
