#!/usr/bin/env bash
# Stand-in installation of the product, which can't be had: lays out in DIR the install folders
# with the stand-in program (StandIn/bin/StandIn.exe, build it first) under each name that the
# launcher starts, the cutter and printer DLL files that the installation checks look for, a
# package (package.zip) holding the program that the RIP start unpacks, and Mono's registry
# (MONO_REGISTRY_PATH=DIR/registry) with the keys that the launcher reads: the install folders
# (Web, RLP), the bin folder, the RIP version and the licence records in their unlicensed
# defaults (the copycat record carries the installed RIP version).
# Usage: layout-install.sh DIR
set -eu
[ $# -eq 1 ] || { echo "usage: $0 DIR" >&2; exit 2; }
standin="$(cd "$(dirname "$0")" && pwd)/StandIn/bin/StandIn.exe"
[ -f "$standin" ] || { echo "$standin is missing: build stubs/StandIn first" >&2; exit 1; }
mkdir -p "$1"
dir="$(cd "$1" && pwd)"
root="$dir/registry/LocalMachine/software/telrivik"
version="1.0"

mkdir -p "$dir/web" "$dir/rip/bin" "$dir/package"
for name in License.exe Setup.exe ProfileDownload.exe LicensePage.exe; do cp "$standin" "$dir/web/$name"; done
cp "$standin" "$dir/rip/Rip.exe"
cp "$standin" "$dir/package/RipSetup.exe"
rm -f "$dir/package.zip"
python3 -m zipfile -c "$dir/package.zip" "$dir/package/RipSetup.exe"
: > "$dir/rip/bin/RipCutCtl.dll"
: > "$dir/rip/bin/RipPrnCtl.dll"

# values KEY NAME=VALUE...: writes the string values of one registry key (Mono's values.xml)
values() {
    mkdir -p "$root/$1"
    local key="$1"; shift
    {
        echo "<values>"
        for pair in "$@"; do
            local text="${pair#*=}"
            text="${text//&/&amp;}"; text="${text//</&lt;}"; text="${text//>/&gt;}"
            echo "<value name=\"${pair%%=*}\" type=\"string\">$text</value>"
        done
        echo "</values>"
    } > "$root/$key/values.xml"
}
record() {  # record KEY RIPVERSION: a licence record with the unlicensed defaults
    values "$1" AuthDate= CancelKey=0 FormatVersion=0 LocaleID=0 PcID= ProductNo= "RipVersion=$2" SerialKey=
}

rm -rf "$dir/registry"
values web "InstallDir=$dir/web"
values rlp "InstallDir=$dir/rip" "BinDir=$dir/rip/bin" "RipVersion=$version"
record rlp/propripprn ""
record rlp/propripcut ""
record copycat "$version"
echo "stand-in installation in $dir (MONO_REGISTRY_PATH=$dir/registry)"
