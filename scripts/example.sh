#!/usr/bin/env bash
# The README's example: installs what is missing from Debian's packages, starts PostgreSQL
# with db/*.sql and the SQL Server stand-in, runs example/ and stops what it started.
set -euo pipefail
cd "$(dirname "$0")/.."
. scripts/services.sh

install_missing
dotnet build example/Safe.Class.Example.csproj -v q -nologo
start_services
mono example/bin/Debug/net48/Safe.Class.Example.exe
