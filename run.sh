#!/bin/bash
# Builds, tests and starts iQuoteSetup on this machine, under Mono, with the stand-ins of stubs/.
#   bash run.sh test               installs what the build and tests need, builds, runs the tests
#   bash run.sh start [/Uninstall…] starts the setup: the wizard, or the uninstall a switch names
# Each mode works in its own folder under run/: the registry (HKLM), the package server's files,
# the local package folder, what the setup installs and the stand-ins' cmd.log.
set -e
root="$(cd "$(dirname "$0")" && pwd)"
mode="$1"
shift || true

packages="mono-devel libmono-system-windows-forms4.0-cil xvfb xauth vsftpd"
if ! dpkg -s $packages > /dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $packages > /dev/null
fi

mkdir -p "$root/stubs/bin"
mcs -nologo -out:"$root/stubs/bin/regedit.exe" "$root/stubs/regedit/regedit.cs"
mcs -nologo -out:"$root/stubs/bin/iQuoteLiveUpdate.exe" "$root/stubs/liveupdate/iQuoteLiveUpdate.cs"
export PATH="$root/stubs:$root/stubs/bin:$PATH" MONO_IOMAP=all

case "$mode" in
    test)
        dotnet build "$root/tests/iQuoteSetup.Tests.csproj" -nologo -v q
        run="$root/run/test"
        rm -rf "$run"
        ftp_port=2122
        ;;
    start)
        dotnet build "$root/iQuoteSetup.csproj" -nologo -v q
        run="$root/run/start"
        ftp_port=2121
        # The settings, not the code, point at this machine: the stand-in package server, and no
        # IIS or SQL Server, which can't be had here.
        config="$root/bin/Debug/iQuoteSetup.exe.config"
        set_setting() { sed -i "/name=\"$1\"/,/<\/value>/ s#<value>.*</value>#<value>$2</value>#" "$config"; }
        set_setting RemoteDataPath "ftp://127.0.0.1:$ftp_port/"
        set_setting SkipIISInstallation True
        set_setting SkipSQLInstallation True
        ;;
    *)
        echo "usage: bash run.sh test | bash run.sh start [/UninstallWin ...]" >&2
        exit 2
        ;;
esac

mkdir -p "$run"
cd "$run"
export MONO_REGISTRY_PATH="$run/registry"
mono "$root/stubs/bin/regedit.exe" /s "$root/stubs/registry/windows10.reg"
mono "$root/stubs/bin/regedit.exe" /s "$root/stubs/registry/autodesk.reg"
bash "$root/stubs/ftp-server.sh" "$run/ftp" $ftp_port

display() { if [ -n "$DISPLAY" ]; then "$@"; else xvfb-run -a "$@"; fi; }
if [ "$mode" = start ]; then
    display mono "$root/bin/Debug/iQuoteSetup.exe" "$@"
else
    set +e
    display mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
        "$root/tests/bin/Debug/iQuoteSetup.Tests.dll" -noshadow -parallel none | tee "$run/xunit.txt"
    status=${PIPESTATUS[0]}
    grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*' "$run/xunit.txt" | tail -1 |
        awk -F'[:,] *' '{ print $2 - $4 - $6 " passed, " $4 + $6 " failed" }'
    exit $status
fi
