#!/usr/bin/env bash
# STAND-IN for an SD card: a loop-mounted ext2 image under /media, which Mono lists as a drive.
#   stubs/sdcard.sh insert NAME [MB]    stubs/sdcard.sh remove NAME
set -e
image=/tmp/galveren-sdcard-$2.img
case "$1" in
  insert)
    [ -f "$image" ] || { dd if=/dev/zero of="$image" bs=1M count="${3:-16}" status=none; mkfs.ext2 -q -L "$2" "$image"; }
    mkdir -p "/media/$2"
    mount -o loop "$image" "/media/$2" ;;
  remove)
    umount "/media/$2"
    rmdir "/media/$2" ;;
esac
