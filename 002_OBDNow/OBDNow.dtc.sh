#!/bin/sh
# Rebuilds the app's trouble-code database Resources/raw/OBDNow.db (OBDRepository copies it to the Personal folder as
# OBDNow.db and reads rowid, DTC_CODE, DESCRIPTION of table dtc) from Debian's scantool package: its
# /usr/share/scantool/codes.dat (an Allegro datafile, rows "CODE<TAB>MAKE<TAB>DESCRIPTION" in sections B, C, P, U),
# the rows whose MAKE is Generic (the SAE J2012 codes), one row per code. Run from 002_OBDNow/ (needs apt-get, sqlite3);
# the build does not: it takes the committed database.
set -e
tmp=$(mktemp -d)
(cd "$tmp" && apt-get download scantool && dpkg-deb -x scantool_*.deb .)
# each row is cut out by its code: a section's first row follows the section's binary header, and one row runs on into the next
grep -aoP '[BCPU][0-9A-F]{4}\tGeneric\t.*?(?=[BCPU][0-9A-F]{4}\t|$)' "$tmp/usr/share/scantool/codes.dat" \
    | awk -F '\t' '!seen[$1]++ { print $1 "\t" $3 }' > "$tmp/dtc.tsv"
rm -f Resources/raw/OBDNow.db
sqlite3 Resources/raw/OBDNow.db 'CREATE TABLE dtc (DTC_CODE TEXT, DESCRIPTION TEXT);' '.mode ascii' '.separator "\t" "\n"' ".import $tmp/dtc.tsv dtc"
rm -rf "$tmp"
