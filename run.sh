#!/usr/bin/env bash
# Builds every part with the dotnet SDK and runs the tests under Mono in Xvfb.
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
    *)
        echo "usage: ./run.sh test" >&2
        exit 2
        ;;
esac
