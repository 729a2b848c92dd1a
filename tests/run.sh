#!/usr/bin/env bash
# Installs what the build and the tests need, builds every program and the tests, and runs them
# under Mono and Xvfb. Exits non-zero when a test fails.
set -eu
cd "$(dirname "$0")/.."
packages="mono-complete xvfb xauth libgdiplus openssl poppler-utils tzdata"
if ! dpkg -s $packages >/dev/null 2>&1; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q $packages
fi
export XDG_CONFIG_HOME="$(mktemp -d)"
# The programs' users are in Romania, whose offset changes with summer time.
export TZ=Europe/Bucharest
dotnet build -c Release Security.sln
export MONO_IOMAP=all
cd tests/bin/Release/net48
xvfb-run -a mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net452/xunit.console.exe Tests.dll -xml results.xml -noshadow
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse('results.xml').getroot().find('assembly')
print(f"{a.get('passed')} passed, {a.get('failed')} failed, {a.get('skipped')} skipped")
PY
