#!/bin/bash
# The start: builds the game (arguments go to dotnet build, e.g. -p:Edition=free), starts the game server stand-in
# on a free port of 127.0.0.1 (its log: GameServer.log, or $SERVER_LOG), points the game's http_proxy at it and runs
# the example, which reads commands from standard input. PlayerPrefs live in PlayerPrefs.txt, or $PLAYERPREFS_FILE.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/GameServer/GameServer.csproj -nologo -v q -clp:NoSummary >&2
dotnet build example/Example.csproj -nologo -v q -clp:NoSummary "$@" >&2
export SERVER_LOG="${SERVER_LOG:-$PWD/GameServer.log}"
: > "$SERVER_LOG"
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll 0 >> "$SERVER_LOG" &
server=$!
trap 'kill $server 2>/dev/null' EXIT
until grep -q "listening" "$SERVER_LOG"; do sleep 0.1; done
export http_proxy="http://127.0.0.1:$(head -1 "$SERVER_LOG" | sed 's/.*://')"
export PLAYERPREFS_FILE="${PLAYERPREFS_FILE:-$PWD/PlayerPrefs.txt}"
dotnet example/bin/Debug/net10.0/Example.dll
