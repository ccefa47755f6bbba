#!/usr/bin/env bash
# Runs the game on this machine: `bash run.sh` starts it, `bash run.sh test` runs the tests.
# Both use an Xvfb display (:99 unless DISPLAY names one) with a window manager, which SDL needs to
# take the window full screen, OpenAL writing all it plays to sound-out.wav, and the pad stand-in.
set -e
cd "$(dirname "$0")"
export DISPLAY=${DISPLAY:-:99}
if ! xdotool getdisplaygeometry >/dev/null 2>&1; then
    Xvfb "$DISPLAY" -screen 0 960x720x24 -nolisten tcp >/dev/null 2>&1 &
    for i in $(seq 50); do xdotool getdisplaygeometry >/dev/null 2>&1 && break; sleep 0.1; done
fi
pgrep -x matchbox-window >/dev/null || { matchbox-window-manager -use_titlebar no >/dev/null 2>&1 & sleep 1; }
mkdir -p obj
printf '[general]\ndrivers=wave\n[wave]\nfile=%s\n' "$PWD/sound-out.wav" > obj/alsoft.conf
export ALSOFT_CONF=$PWD/obj/alsoft.conf
if [ "$1" = test ]; then
    exec dotnet test tests/HumanInvasion_Particles.Tests
fi
dotnet build stubs/VirtualPad/VirtualPad.csproj
dotnet build HumanInvasion_Particles.csproj
DOTNET_STARTUP_HOOKS=$PWD/stubs/VirtualPad/bin/Debug/net10.0/VirtualPad.dll exec dotnet bin/Debug/net10.0/HumanInvasion_Particles.dll
