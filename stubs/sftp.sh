#!/usr/bin/env bash
# Stands in for the app's SFTP image server: Debian's own OpenSSH sshd (internal-sftp), started
# separately on 127.0.0.1:PORT with its own config, host keys, pid file and log; a system sshd,
# if any, is left alone. Run as root; safe to run again (it re-applies the settings and restarts
# only its own sshd when the config changed).
#
# Settings (environment, defaults):
#   CYLERA_SFTP_PORT      2222
#   CYLERA_SFTP_USER      cylera
#   CYLERA_SFTP_PASSWORD  cylera-sftp
#   CYLERA_SFTP_DIR       images                 folder under the user's home; the app ChangeDirectory()s into it
#   CYLERA_SFTP_HOME      /srv/cylera-sftp/$USER the user's home (the SFTP login folder)
#   CYLERA_SFTP_STATE     /var/lib/cylera-sftp   sshd_config, host key, pid file, log
#   CYLERA_API_DATA       stubs/ApiServer/data   the API's tables, read for the image paths to create
# Usage: stubs/sftp.sh [--stop]
set -euo pipefail

PORT="${CYLERA_SFTP_PORT:-2222}"
SFTP_USER="${CYLERA_SFTP_USER:-cylera}"
SFTP_PASSWORD="${CYLERA_SFTP_PASSWORD:-cylera-sftp}"
SFTP_DIR="${CYLERA_SFTP_DIR:-images}"
SFTP_HOME="${CYLERA_SFTP_HOME:-/srv/cylera-sftp/$SFTP_USER}"
STATE="${CYLERA_SFTP_STATE:-/var/lib/cylera-sftp}"
HERE="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
API_DATA="${CYLERA_API_DATA:-$HERE/ApiServer/data}"

CONFIG="$STATE/sshd_config"
PIDFILE="$STATE/sshd.pid"
LOG="$STATE/sshd.log"
HOSTKEY="$STATE/ssh_host_ed25519_key"

die() { echo "sftp.sh: $*" >&2; exit 1; }

[ "$(id -u)" = 0 ] || die "run as root (it installs openssh-server, adds a user and starts sshd)"
case "$SFTP_DIR" in /*|*..*) die "CYLERA_SFTP_DIR must be a relative folder name: $SFTP_DIR";; esac

# Our sshd, if the pid file names a live sshd started with our config.
our_pid() {
    [ -f "$PIDFILE" ] || return 1
    local pid; pid="$(cat "$PIDFILE" 2>/dev/null || true)"
    [ -n "$pid" ] && [ -d "/proc/$pid" ] || return 1
    tr '\0' ' ' < "/proc/$pid/cmdline" 2>/dev/null | grep -q -- "-f $CONFIG" || return 1
    echo "$pid"
}

stop_ours() {
    local pid
    if pid="$(our_pid)"; then
        kill "$pid"
        for _ in $(seq 1 50); do [ -d "/proc/$pid" ] || break; sleep 0.1; done
        echo "sftp.sh: stopped sshd (pid $pid)"
    fi
    rm -f "$PIDFILE"
}

if [ "${1:-}" = "--stop" ]; then
    stop_ours
    exit 0
fi

# 1. openssh-server (without letting the package start the system's sshd).
if [ ! -x /usr/sbin/sshd ]; then
    made_policy=""
    if [ ! -e /usr/sbin/policy-rc.d ]; then
        printf '#!/bin/sh\nexit 101\n' > /usr/sbin/policy-rc.d
        chmod 755 /usr/sbin/policy-rc.d
        made_policy=1
    fi
    export DEBIAN_FRONTEND=noninteractive
    apt-get update -qq
    apt-get install -y -qq --no-install-recommends openssh-server >/dev/null
    [ -n "$made_policy" ] && rm -f /usr/sbin/policy-rc.d
fi
[ -x /usr/sbin/sshd ] || die "openssh-server did not install /usr/sbin/sshd"

# 2. The user: SFTP only (no shell), password from the settings.
mkdir -p "$(dirname "$SFTP_HOME")"
if ! id -u "$SFTP_USER" >/dev/null 2>&1; then
    useradd --home-dir "$SFTP_HOME" --create-home --shell /usr/sbin/nologin "$SFTP_USER"
fi
echo "$SFTP_USER:$SFTP_PASSWORD" | chpasswd
usermod --home "$SFTP_HOME" "$SFTP_USER" >/dev/null 2>&1 || true
mkdir -p "$SFTP_HOME"
chown "$SFTP_USER:" "$SFTP_HOME"
chmod 755 "$SFTP_HOME"

# 3. The images: a small placeholder PNG for every image path in the API's tables (banners, family,
#    sub-family and child tiles, offers, app icons), so the names always match what the app asks for.
IMAGES="$SFTP_HOME/$SFTP_DIR"
mkdir -p "$IMAGES"
if command -v python3 >/dev/null 2>&1; then
    python3 - "$API_DATA" "$IMAGES" <<'PY'
import glob, json, os, struct, sys, zlib, hashlib
data_dir, images = sys.argv[1], sys.argv[2]
fields = ("BannerImagePath", "FamilyImagURL", "SubFamilyImagURL", "SubFamilyChildImageURL",
          "OffersImagePath", "AppIconPath", "SplashScreenImagePath")
paths = set()
for f in glob.glob(os.path.join(data_dir, "*.json")):
    try:
        rows = json.load(open(f, encoding="utf-8"))
    except ValueError:
        continue
    if isinstance(rows, list):
        for row in rows:
            if isinstance(row, dict):
                for k in fields:
                    v = row.get(k)
                    if isinstance(v, str) and v.strip() and not v.startswith("/") and ".." not in v:
                        paths.add(v.strip())

def png(w, h, rgb, rgb2):
    # A w x h RGB image: a colour from the name, with a lighter band across the middle.
    raw = b"".join(b"\x00" + bytes((rgb2 if h // 3 <= y < 2 * h // 3 else rgb) * w) for y in range(h))
    chunk = lambda t, d: struct.pack(">I", len(d)) + t + d + struct.pack(">I", zlib.crc32(t + d) & 0xffffffff)
    return b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", w, h, 8, 2, 0, 0, 0)) \
        + chunk(b"IDAT", zlib.compress(raw, 9)) + chunk(b"IEND", b"")

for p in sorted(paths):
    d = hashlib.sha1(p.encode()).digest()
    rgb = (d[0] // 2, d[1] // 2, 64 + d[2] // 2)
    band = tuple(min(255, c + 120) for c in rgb)
    w, h = (320, 120) if ("banner" in p or "offer" in p) else (96, 96)
    target = os.path.join(images, p)
    os.makedirs(os.path.dirname(target), exist_ok=True)
    with open(target, "wb") as out:
        out.write(png(w, h, rgb, band))
print(f"sftp.sh: {len(paths)} placeholder images in {images}")
PY
else
    # No python3: a 1x1 PNG under the names the seed data uses.
    one='iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGNgYGAAAAAEAAH2FzhVAAAAAElFTkSuQmCC'
    for p in banners/pricelist_banner_1.png banners/pricelist_banner_2.png \
             family/pqs.png family/powergear.png family/controlgear.png family/ems.png family/fdp.png \
             family/wire_accessories.png family/protection_relays.png family/automation.png \
             family/panel_accessories.png family/agri_products.png \
             subfamily/fdp_mcb.png subfamily/controlgear_contactors.png \
             child/controlgear_power_contactors.png child/controlgear_control_contactors.png \
             offers/offer_1.png offers/offer_2.png apps/bizwhiz_icon.png apps/bizwhiz_splash.png \
             apps/cylera_icon.png apps/cylera_splash.png; do
        mkdir -p "$IMAGES/$(dirname "$p")"
        echo "$one" | base64 -d > "$IMAGES/$p"
    done
    echo "sftp.sh: placeholder images (1x1) in $IMAGES"
fi
chown -R "$SFTP_USER:" "$IMAGES"
chmod -R u=rwX,go=rX "$IMAGES"

# 4. Our own sshd: loopback only, password login, SFTP only.
mkdir -p "$STATE" /run/sshd
chmod 700 "$STATE"
[ -f "$HOSTKEY" ] || ssh-keygen -q -t ed25519 -N '' -f "$HOSTKEY"
NEW_CONFIG="$(cat <<EOF
# sshd for CyleRa's SFTP image server (written by stubs/sftp.sh; separate from any system sshd)
Port $PORT
ListenAddress 127.0.0.1
HostKey $HOSTKEY
PidFile $PIDFILE
UsePAM no
PasswordAuthentication yes
KbdInteractiveAuthentication no
PubkeyAuthentication yes
PermitRootLogin no
PermitEmptyPasswords no
AllowUsers $SFTP_USER
AuthorizedKeysFile none
AllowTcpForwarding no
AllowAgentForwarding no
X11Forwarding no
PermitTunnel no
PrintMotd no
Subsystem sftp internal-sftp
ForceCommand internal-sftp
EOF
)"
changed=1
if [ -f "$CONFIG" ] && [ "$(cat "$CONFIG")" = "$NEW_CONFIG" ]; then changed=""; fi
printf '%s\n' "$NEW_CONFIG" > "$CONFIG"
/usr/sbin/sshd -t -f "$CONFIG" || die "sshd rejected $CONFIG"

if pid="$(our_pid)" && [ -z "$changed" ]; then
    echo "sftp.sh: sshd already running (pid $pid)"
else
    stop_ours
    if (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null; then
        die "127.0.0.1:$PORT is taken by another program; set CYLERA_SFTP_PORT"
    fi
    /usr/sbin/sshd -f "$CONFIG" -E "$LOG"
    for _ in $(seq 1 50); do our_pid >/dev/null && break; sleep 0.1; done
    pid="$(our_pid)" || die "sshd did not start; see $LOG"
    echo "sftp.sh: started sshd (pid $pid)"
fi

FINGERPRINT="$(ssh-keygen -lf "$HOSTKEY.pub" | cut -d' ' -f2)"
cat <<EOF
CyleRa SFTP server
  host      127.0.0.1
  port      $PORT            (CYLERA_SFTP_PORT)
  user      $SFTP_USER          (CYLERA_SFTP_USER)
  password  $SFTP_PASSWORD     (CYLERA_SFTP_PASSWORD)
  folder    $SFTP_DIR            (CYLERA_SFTP_DIR: relative to the login folder $SFTP_HOME)
  hostkey   $FINGERPRINT  (export CYLERA_SFTP_HOSTKEY=${FINGERPRINT#SHA256:})
  images    $IMAGES
  config    $CONFIG (log $LOG, pid $PIDFILE)
  stop      $0 --stop
EOF
