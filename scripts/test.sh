#!/usr/bin/env bash
# The project's test command: installs what is missing from Debian's packages, starts
# PostgreSQL, the SQL Server stand-in, a throw-away Kerberos realm and the test site's host
# (fastcgi-mono-server4 behind nginx), builds the library and the tests, runs every test,
# and stops what it started.
set -euo pipefail
cd "$(dirname "$0")/.."
. scripts/services.sh

install_missing krb5-kdc krb5-user krb5-admin-server nginx mono-fastcgi-server4 curl
dotnet build src/Safe.Class.csproj
start_services
start_kdc
start_web
dotnet test tests/Safe.Class.Tests/Safe.Class.Tests.csproj
