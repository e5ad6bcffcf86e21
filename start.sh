#!/usr/bin/env bash
# The start command for this machine: builds Rensazo (part 008), starts what it needs from
# stubs/, and runs Rensazo.exe under Mono on a display (xvfb-run when there is no DISPLAY).
# Arguments go to the program, e.g.
#   ./start.sh                               (asks for the device type)
#   ./start.sh RunningMode:Mode8to12AS
#   ./start.sh RunningMode:Mode6to8AS RunAutomated
# Environment:
#   RENSAZO_UPDATE_OFFER=9.0.0.0  version the update-server stand-in lists (default 0.9.0.0:
#                                 older than the program, so no update is offered)
#   RENSAZO_NO_BUILD=1            run the last build without building
#   RENSAZO_NO_DEVICE=1           start without the DSP device stand-in
set -euo pipefail
ROOT="$(cd "$(dirname "$0")" && pwd)"
ARTIFACTS="$ROOT/artifacts"
EXE_DIR="$ARTIFACTS/bin/Rensazo/debug"

# --- build ---------------------------------------------------------------------------------
if [ -z "${RENSAZO_NO_BUILD:-}" ]; then
    dotnet build "$ROOT/008_BraletraSix2Eight/src/Rensazo.csproj" --artifacts-path "$ARTIFACTS" -nologo -v q
fi

# --- stand-ins from stubs/ -------------------------------------------------------------------
STARTED_PIDS=()
stop_standins() {
    for pid in "${STARTED_PIDS[@]}"; do
        kill "$pid" 2>/dev/null || true
    done
}
trap stop_standins EXIT

# update server (App.config: VersionsFileURL http://127.0.0.1:18471/versions.xml)
python3 "$ROOT/stubs/update-server/server.py" --port 18471 --offer "${RENSAZO_UPDATE_OFFER:-0.9.0.0}" &
STARTED_PIDS+=($!)
for _ in $(seq 1 50); do   # until it listens (it compiles its setup program first)
    (exec 3<>/dev/tcp/127.0.0.1/18471) 2>/dev/null && break
    sleep 0.2
done

# native stand-ins (stubs/native): pty shim, libuser32.so, libshell32.so, for the mono process below
make -s -C "$ROOT/stubs/native"
NATIVE="$ROOT/stubs/native/build"

# DSP device stand-in (stubs/dsp-device), of the model named by RunningMode:Mode<model>;
# RENSAZO_NO_DEVICE=1 starts without it
if [ -z "${RENSAZO_NO_DEVICE:-}" ]; then
    model=8to12AS
    for arg in "$@"; do
        case "$arg" in RunningMode:Mode*) model="${arg#RunningMode:Mode}" ;; esac
    done
    DSP_OUT="$(mktemp)"
    python3 "$ROOT/stubs/dsp-device/dsp_device.py" --model "$model" > "$DSP_OUT" &
    STARTED_PIDS+=($!)
    for _ in $(seq 1 50); do   # until it reports its serial link
        [ -s "$DSP_OUT" ] && break
        sleep 0.1
    done
    echo "DSP stand-in ($model) on $(head -n 1 "$DSP_OUT")"
fi

# --- what Windows would supply ------------------------------------------------------------------
# Alt+L opens %CommonProgramFiles%\BRINENOR BRALETRA DSP (Mono has no such folder); log4net writes
# into LocalApplicationData/BRINENOR BRALETRA DSP (App.config), so both name the same folder.
export CommonProgramFiles="${XDG_DATA_HOME:-$HOME/.local/share}"
# explorer.exe stand-in
export PATH="$ROOT/stubs/explorer:$PATH"
# the forms' font (Microsoft Sans Serif) as the metric-compatible Liberation Sans, so that
# AutoScaleMode.Font keeps the screens at their designed size
export FONTCONFIG_FILE="$ROOT/stubs/fonts/fonts.conf"
export MONO_IOMAP=all
# a culture, as Windows always has one (frmMain reads the first two letters of its name)
case "${LC_ALL:-${LANG:-}}" in
    ""|C|C.*|POSIX) export LANG=en_US.UTF-8; unset LC_ALL ;;
esac

# --- run -------------------------------------------------------------------------------------
# MixerFix.csv is read from the working directory
cd "$EXE_DIR"
status=0
if [ -n "${DISPLAY:-}" ]; then
    env LD_PRELOAD="$NATIVE/ptyshim.so" LD_LIBRARY_PATH="$NATIVE" mono Rensazo.exe "$@" || status=$?
else
    xvfb-run -a -s "-screen 0 1280x1024x24" env LD_PRELOAD="$NATIVE/ptyshim.so" LD_LIBRARY_PATH="$NATIVE" mono Rensazo.exe "$@" || status=$?
fi
exit $status
