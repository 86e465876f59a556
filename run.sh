#!/bin/bash
# Starts the game on the Unity stand-in: splash, loading, the Game scene with the saved farm.
#   ./run.sh [--frames N] [--seconds S] [--persistent DIR]   (DIR defaults to $FARM_PERSISTENT_DIR or .tmp/persistent)
set -eo pipefail
cd "$(dirname "$0")"
dotnet build stubs/UnityPlayer/UnityPlayer.csproj -c Release -nologo -v q
mono stubs/UnityPlayer/bin/Release/UnityPlayer.exe "$@"
