#!/usr/bin/env python3
"""STAND-IN for the bat call recorder (a device), plugged into this machine while it runs.

As the recorder it is a USB serial port: a pty linked as /dev/ttyACM<n>, with the key Windows
enumerates under SYSTEM\\CurrentControlSet\\Enum\\USB\\VID_2197&PID_0003 in Mono's registry. It
answers the commands the program sends (i I v h p t T G z Z m M a A k K l L b), keeping its
settings in a state file and a clock of its own. On 'b' it leaves as a serial port and plugs in as
its bootloader, an HID device (vendor 8743, product 61443, 65-byte reports over a pty, announced
by a descriptor file that stubs/WindowsDeviceApi.cs reads), which takes a firmware image sector by
sector, checking each sector's CRC-16/CCITT-FALSE, and on 'r' plugs back in as the recorder
reporting the version found in the flashed image. Stopping it (Ctrl-C, SIGTERM) unplugs it.

  python3 stubs/recorder.py [--port N] [--bootloader] [--state FILE] [--drop-block SECTOR]
"""
import argparse, json, os, pty, select, shutil, signal, sys, tempfile, time, tty
from datetime import datetime, timedelta

DEVICES = os.environ.get("GALVEREN_DEVICES") or os.path.join(tempfile.gettempdir(), "galveren-devices")
USB_KEY = "/etc/mono/registry/LocalMachine/system/currentcontrolset/enum/usb"
EPOCH = datetime(2000, 1, 1, 12, 0, 0)
REPORT = 65
LENGTHS = {"T": 13, "Z": 5, "M": 2, "A": 4, "K": 3, "L": 3}


def crc16(data, crc=0xFFFF):
    for b in data:
        crc ^= b << 8
        for _ in range(8):
            crc = ((crc << 1) ^ 0x1021) & 0xFFFF if crc & 0x8000 else (crc << 1) & 0xFFFF
    return crc


class Recorder:
    def __init__(self, args):
        self.args = args
        self.link = "/dev/ttyACM%d" % args.port
        self.instance = os.path.join(USB_KEY, "vid_2197&pid_0003", "galveren%d" % args.port)
        self.descriptor = os.path.join(DEVICES, "hid-recorder%d" % args.port)
        self.state_file = args.state or os.path.join(DEVICES, "recorder%d.json" % args.port)
        self.state = {"serial": "EX%05d" % (10001 + args.port), "hardware": "H2", "firmware": "V5.00",
                      "clock_offset": None, "timezone": 0, "mode": 0, "auto": 0, "sensitivity": 49,
                      "divider": 8, "battery_mv": 5600}
        if os.path.exists(self.state_file):
            self.state.update(json.load(open(self.state_file)))
        if self.state["clock_offset"] is None:
            # A clock never set starts from its epoch when first powered.
            self.state["clock_offset"] = (EPOCH - datetime.utcnow()).total_seconds()
        self.save()
        self.master = self.slave = None
        self.serial = False
        self.buffer = b""
        self.pending_time = None
        self.sectors = {}
        self.selected = None
        self.sector = bytearray()
        self.dropped = False

    def save(self):
        os.makedirs(DEVICES, exist_ok=True)
        json.dump(self.state, open(self.state_file, "w"))

    def open_pty(self):
        self.master, self.slave = pty.openpty()
        tty.setraw(self.slave)
        return os.ttyname(self.slave)

    def plug_serial(self):
        name = self.open_pty()
        params = os.path.join(self.instance, "device parameters")
        os.makedirs(params, exist_ok=True)
        with open(os.path.join(params, "values.xml"), "w") as f:
            f.write('<values>\n<value name="PortName"\ntype="string">%s</value>\n</values>\n' % self.link)
        if not os.path.islink(os.path.join(self.instance, "Device Parameters")):
            os.symlink("device parameters", os.path.join(self.instance, "Device Parameters"))
        if os.path.lexists(self.link):
            os.remove(self.link)
        os.symlink(name, self.link)
        self.serial = True
        print("plugged in as the recorder on %s (%s)" % (self.link, self.state["firmware"]), flush=True)

    def plug_hid(self):
        name = self.open_pty()
        os.makedirs(DEVICES, exist_ok=True)
        with open(self.descriptor + ".tmp", "w") as f:
            f.write("path=%s\nvendor=8743\nproduct=61443\nreport=%d\n" % (name, REPORT))
        os.rename(self.descriptor + ".tmp", self.descriptor)
        self.serial = False
        print("plugged in as the bootloader (%s)" % self.descriptor, flush=True)

    def unplug(self):
        if self.serial:
            if os.path.lexists(self.link):
                os.remove(self.link)
            shutil.rmtree(self.instance, ignore_errors=True)
        elif os.path.exists(self.descriptor):
            os.remove(self.descriptor)
        for fd in (self.master, self.slave):
            if fd is not None:
                os.close(fd)
        self.master = self.slave = None
        self.buffer = b""

    # The recorder's serial commands

    def clock(self):
        return datetime.utcnow() + timedelta(seconds=self.state["clock_offset"])

    def answer(self, cmd):
        s = self.state
        c = cmd[:1]
        if c == "i":
            return "Serial number: %s" % s["serial"]
        if c == "I":
            s["serial"] = cmd[1:].strip()
        elif c == "v":
            return s["firmware"]
        elif c == "h":
            return s["hardware"]
        elif c == "p":
            return "%d" % s["battery_mv"]
        elif c == "t":
            d = self.clock() - EPOCH
            return "T%04X%02X%02X%02X" % (d.days, d.seconds // 3600, d.seconds // 60 % 60, d.seconds % 60)
        elif c == "T":
            self.pending_time = EPOCH + timedelta(days=int(cmd[1:5], 16), hours=int(cmd[5:7], 16),
                                                  minutes=int(cmd[7:9], 16), seconds=int(cmd[9:11], 16))
            return "tt"
        elif c == "G":
            if self.pending_time is None:
                return "?"
            s["clock_offset"] = (self.pending_time - datetime.utcnow()).total_seconds()
            self.pending_time = None
        elif c == "z":
            return "%s%03X" % ("-" if s["timezone"] < 0 else "+", abs(s["timezone"]))
        elif c == "Z":
            s["timezone"] = int(cmd[2:5], 16) * (-1 if cmd[1] == "-" else 1)
        elif c == "m":
            return "%d" % s["mode"]
        elif c == "M":
            s["mode"] = int(cmd[1])
        elif c == "a":
            return "%d" % s["auto"]
        elif c == "A":
            s["auto"] = int(cmd[1])
        elif c == "k":
            return "%02X" % s["sensitivity"]
        elif c == "K":
            s["sensitivity"] = int(cmd[1:3], 16)
        elif c == "l":
            return "%02X" % s["divider"]
        elif c == "L":
            s["divider"] = int(cmd[1:3], 16)
        else:
            return "?"
        self.save()
        return "ok"

    def serial_input(self, data):
        self.buffer += data
        while self.buffer:
            c = chr(self.buffer[0])
            if c == "b":
                self.buffer = b""
                self.unplug()
                time.sleep(0.5)
                self.plug_hid()
                return
            if c == "I":
                end = self.buffer.find(b"\r")
                length = end + 1 if end >= 0 else None
            else:
                length = LENGTHS.get(c, 1)
            if length is None or len(self.buffer) < length:
                return
            cmd, self.buffer = self.buffer[:length].decode("ascii", "replace"), self.buffer[length:]
            try:
                reply = self.answer(cmd)
            except (ValueError, IndexError):
                reply = "?"
            # An unknown command is answered with a bare "?".
            os.write(self.master, (reply + ("" if reply == "?" else "\r")).encode("ascii"))

    # The bootloader's HID reports

    def bootloader_command(self, p):
        cmd = p[0]
        if cmd == ord("r"):
            version = bytes(self.sectors.get(63, b"")).split(b"\0")[0].split(b"\xff")[0]
            if version:
                self.state["firmware"] = version.decode("ascii", "replace")
                self.save()
            self.unplug()
            time.sleep(0.5)
            self.plug_serial()
            return None
        sector = p[1] << 8 | p[2] if len(p) >= 3 else None
        ok = 0
        if cmd == 110:
            self.selected, self.sector, ok = sector, bytearray(b"\xff" * 512), 1
        elif cmd == 100:
            if self.args.drop_block == self.selected and not self.dropped:
                self.dropped = True  # lost on its way: the sector's CRC will not match
            else:
                self.sector[sector:sector + len(p) - 3] = p[3:]
            ok = 1
        elif cmd == 99:
            ok = int(sector == self.selected and crc16(self.sector) == (p[3] << 8 | p[4]))
        elif cmd == 119:
            if sector == self.selected:
                self.sectors[sector], ok = bytes(self.sector), 1
        elif cmd == 107:
            ok = int(sector in self.sectors and crc16(self.sectors[sector]) == (p[3] << 8 | p[4]))
        return bytes([cmd, ok])

    def hid_input(self, data):
        self.buffer += data
        while len(self.buffer) >= REPORT:
            report, self.buffer = self.buffer[:REPORT], self.buffer[REPORT:]
            reply = self.bootloader_command(report[2:2 + report[1]])
            if reply is None:
                return
            os.write(self.master, (bytes([0, len(reply)]) + reply).ljust(REPORT, b"\0"))

    def run(self):
        self.plug_hid() if self.args.bootloader else self.plug_serial()
        while True:
            ready, _, _ = select.select([self.master], [], [], 1.0)
            if ready:
                try:
                    data = os.read(self.master, 4096)
                except OSError:
                    continue
                self.serial_input(data) if self.serial else self.hid_input(data)


def main():
    parser = argparse.ArgumentParser(description="Stand-in bat call recorder")
    parser.add_argument("--port", type=int, default=0, help="n of /dev/ttyACM<n>")
    parser.add_argument("--bootloader", action="store_true", help="plug in as the bootloader only (recovery)")
    parser.add_argument("--state", help="file keeping the recorder's settings")
    parser.add_argument("--drop-block", type=int, help="lose one memory block of this sector once")
    recorder = Recorder(parser.parse_args())

    def stop(*_):
        recorder.unplug()
        sys.exit(0)
    signal.signal(signal.SIGTERM, stop)
    signal.signal(signal.SIGINT, stop)
    recorder.run()


if __name__ == "__main__":
    main()
