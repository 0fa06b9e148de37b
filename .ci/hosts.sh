#!/usr/bin/env bash
# Points the game's server names at this machine (stand-ins in stubs/Servers): appends the missing
# /etc/hosts entries. Idempotent; needs root. The names are RankingScripts' api and GetTimeNTP's list.
set -euo pipefail
[ -z "$(tail -c1 /etc/hosts)" ] || echo >> /etc/hosts
for name in api.rankserver.example nist1-macon.macon.ga.us nist1-chi.ustiming.org time.nist.gov \
    ntp-nist.ldsbc.edu nist1-la.ustiming.org time.windows.com nist1-ny.ustiming.org; do
  awk -v n="$name" '{sub(/#.*/, ""); for (i = 2; i <= NF; i++) if ($i == n) f = 1} END {exit !f}' /etc/hosts \
    || echo "127.0.0.1 $name" >> /etc/hosts
done
