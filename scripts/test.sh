#!/usr/bin/env bash
# The project's test command: installs what is missing from Debian's packages,
# builds the library and the tests, and runs every test.
set -euo pipefail
cd "$(dirname "$0")/.."

need=""
command -v mono >/dev/null || need="$need mono-complete"
if [ -n "$need" ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y $need
fi

dotnet build src/Safe.Class.csproj
dotnet test tests/Safe.Class.Tests/Safe.Class.Tests.csproj
