#!/usr/bin/env bash
# Starts APP31 with what it needs from stubs/: the POS back-end stand-in (127.0.0.1:80), one ESC/POS
# printer stand-in per printer of the data file (serial printers through a socat pty COMn in the working
# folder), Beiyang's driver and the serial ports' modem lines (libBYNetPortAPI.so, libSerialPty.so,
# built with the program), MariaDB as the POS database of 厨打分析 (PrintAnalyze/pos-db.sh, on
# conf.json's dbserverport), and Xvfb when there is no display.
#   bash start.sh [data file]      (default stubs/PosBackend/sample-data.json)
# Everything the program writes lands in run/ (its working folder is run/APP31).
set -e
top=$(cd "$(dirname "$0")" && pwd)
data=$(cd "$(dirname "${1:-$top/stubs/PosBackend/sample-data.json}")" && pwd)/$(basename "${1:-sample-data.json}")
run=$top/run
dotnet build "$top/stubs/PosBackend" -nologo -v q
dotnet build "$top/stubs/EscPosPrinter" -nologo -v q
mkdir -p "$run/APP31" "$run/printers"
# the program joins paths with backslashes: under Mono its files are named "APP31\..." in run/
[ -f "$run/APP31\\conf.json" ] || cp "$top/APP31/conf.json" "$run/APP31\\conf.json"
# Mono's registry needs the Run key that the program reads at start
export MONO_REGISTRY_PATH=$run/registry
mkdir -p "$MONO_REGISTRY_PATH/LocalMachine/software/microsoft/windows/currentversion/run"
pids=()
trap 'kill ${pids[@]} $(cat "$run/mariadb/mariadbd.pid" 2>/dev/null) 2>/dev/null || true' EXIT
bash "$top/PrintAnalyze/pos-db.sh" "$run/mariadb" "$(python3 -c 'import json,sys; print(json.load(open(sys.argv[1]))["dbserverport"])' "$run/APP31\\conf.json")"
mono "$top/stubs/PosBackend/bin/Debug/net48/PosBackend.exe" "$data" & pids+=($!)
python3 - "$data" > "$run/printers.txt" <<'PY'
import json, sys
d = json.load(open(sys.argv[1], encoding="utf-8"))
ports = {t["code"]: t["printport"] for t in d["printerTypes"]}
seen = set()
for p in d["printers"]:
    if p["ipAddr"] in seen:
        continue
    seen.add(p["ipAddr"])
    print(p["code"], p["ipAddr"], ports[p["printerType"]], p.get("state", "online"), p["printMode"], p["comm"])
PY
while read -r code ip port state mode comm; do
  mono "$top/stubs/EscPosPrinter/bin/Debug/net48/EscPosPrinter.exe" "$ip" "$port" "$run/printers/$code.txt" "$state" & pids+=($!)
  if [ "$mode" = 2 ]; then
    socat pty,link="$run/APP31/COM${comm#COM}",raw,echo=0 tcp:"$ip:$port",retry=20,interval=0.5 & pids+=($!)
  fi
done < "$run/printers.txt"
if [ -z "$DISPLAY" ]; then
  Xvfb :77 -screen 0 1280x1024x24 >/dev/null 2>&1 & pids+=($!)
  export DISPLAY=:77
fi
sleep 2
cd "$run/APP31"
LD_PRELOAD=$top/bin/Debug/net48/libSerialPty.so mono "$top/bin/Debug/net48/APP31.exe"
