#!/usr/bin/env bash
# Builds every part with the dotnet SDK, then runs the tests (test) or the program (start) under
# Mono: the start runs the Windows Forms stand-in for the WPF MainWindow (stubs/MainWindowStandIn),
# in Xvfb when there is no display.
set -euo pipefail
cd "$(dirname "$0")"

build() {
    dotnet build MelmerixCmdEasy.slnx -nologo -v quiet
}

case "${1:-}" in
    test)
        build
        out=tests/MelmerixCmdEasy.Tests/bin/Debug/net48
        xvfb-run -a mono "$out/xunit.console.exe" "$out/MelmerixCmdEasy.Tests.dll"
        ;;
    start)
        build
        export ComSpec=/bin/sh
        standin=stubs/MainWindowStandIn/bin/Debug/net48/MainWindowStandIn.exe
        if [ -n "${DISPLAY:-}" ]; then
            exec mono "$standin"
        fi
        exec xvfb-run -a -s "-screen 0 1280x800x24" mono "$standin"
        ;;
    *)
        echo "usage: ./run.sh test|start" >&2
        exit 2
        ;;
esac
