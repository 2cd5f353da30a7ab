#!/usr/bin/env bash
# ./run.sh start : builds, starts the two stand-ins when they are not running yet, then runs the
#                  service under mono-service until SIGTERM (kill -TERM $(cat .data/service.lock)).
# ./run.sh test  : builds, starts the stand-ins the same way and runs the tests; it stops the
#                  stand-ins that it started.
set -euo pipefail
cd "$(dirname "$0")"
mkdir -p .data

started=()
listening() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }

start_stand_in() { # port, log name, dll, arguments...
    local port=$1 log=$2 dll=$3
    shift 3
    listening "$port" && return 0
    nohup dotnet "$dll" "$@" > ".data/$log.log" 2>&1 &
    started+=($!)
    for _ in $(seq 1 100); do
        listening "$port" && return 0
        sleep 0.2
    done
    echo "the $log stand-in did not start; see .data/$log.log" >&2
    exit 1
}

dotnet build WalletToPhoneReminder.slnx -nologo -v q
start_stand_in 1433 sqlserver stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll \
    .data/wallet.db src/DBModel/Schema.sql src/DBModel/Seed.sql
start_stand_in 5080 push stubs/PushNotification/bin/Debug/net10.0/PushNotification.dll \
    .data/notifications.jsonl

case "${1:-}" in
    start)
        exe_dir=src/WalletToPhoneReminder/bin/Debug/net48
        exec mono-service --no-daemon -d:"$exe_dir" -l:"$PWD/.data/service.lock" "$PWD/$exe_dir/WalletToPhoneReminder.exe"
        ;;
    test)
        trap 'kill "${started[@]}" 2>/dev/null || true' EXIT
        dotnet test tests/WalletToPhoneReminder.Tests --no-build -nologo
        ;;
    *)
        echo "usage: ./run.sh start|test" >&2
        exit 2
        ;;
esac
