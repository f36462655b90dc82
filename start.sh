#!/usr/bin/env bash
# Starts the add-in as Outlook would, on the display in $DISPLAY: builds if needed, starts the
# archive stand-in with its sample archive on localhost:8731 (the console in the shipped
# ArchivingAddin.dll.config), points the Windows Installer stand-in's InstallLocation at bin/,
# and runs the example host. "bash start.sh 12" connects it as Outlook 2007 (command bar).
set -eu
cd "$(dirname "$0")"
[ -f bin/Example.exe ] || dotnet build ArchivingAddin.slnx -m:1 -nologo -v:q
export MONO_IOMAP=all InstallLocation="$PWD/bin"
mono bin/ArchiveServer.exe http://localhost:8731/ &
server=$!
trap 'kill $server' EXIT
mono bin/Example.exe "$@"
