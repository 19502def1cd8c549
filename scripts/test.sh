#!/usr/bin/env bash
# The project's test command: installs what is missing from Debian's packages, starts
# PostgreSQL and the SQL Server stand-in, builds the library and the tests, runs every test,
# and stops what it started.
set -euo pipefail
cd "$(dirname "$0")/.."
. scripts/services.sh

install_missing
dotnet build src/Safe.Class.csproj
start_services
dotnet test tests/Safe.Class.Tests/Safe.Class.Tests.csproj
