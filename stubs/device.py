#!/usr/bin/env python3
"""Stand-in for the serial devices: receipt printer, customer display and boot loader.

This is not the real device, which is not here. It creates a pseudo-terminal, links it at the
path it is given (default /dev/ttyUSB0, so the ComPort list shows it), appends every byte it
receives to its capture file (the paper, or the display) and answers the commands that the
programs send:

  1D 00          status 0x16, only while the port's line speed is the baud in force
  1D 49 43 / 41  name / firmware version, then 00
  1D 69 43       "_" + name + 00;  1D 69 01: model id byte + 00;  10 04 n: one status byte
  1F 46 52       "OK" 00
  1F 46 4F       the 64-byte setup block
  1F 46 4E n ..  n = 0 resets the block, else each byte that is not FF replaces the block's
                 byte at that offset; "OK" 00
  1F 46 40       restart: the link goes away and comes back, and the block's baud takes effect
  1F 46 65 aaa   erase the 32 KB flash sector at aaa;  1F 46 70 aaa cc ..: write cc bytes;
                 1F 46 72 aaa cc: read cc bytes. Erase and write answer "OK" 00.

With --boot it is a boot loader: "U" (55) is answered with 55, and packets (05 escapes the next
byte, an unescaped 04 ends them, the last byte before it is the two's complement of the sum)
are answered with 55 x6 + escaped payload + escaped checksum + 04. Its flash starts at
0x9D008000 and keeps what is programmed. Six 00 bytes run the program: it leaves the role.
"""
import argparse
import os
import select
import termios
import time
import tty

BAUDS = [4800, 9600, 19200, 38400, 115200]
SPEEDS = {getattr(termios, "B%d" % b): b for b in BAUDS}
BOOT_BASE = 0x9D008000
SECTOR = 0x8000


def default_block():
    block = bytearray(b"\xff" * 64)
    # header, length, CG ROM type, custom id, command mode, char set, code page, baud index,
    # data format, brightness
    block[0:13] = bytes([0x55, 0xAA, 0x5A, 0xA5, 20, 0, 0, 0, 0, 0, 1, 0, 4])
    serial = b"WD2027-000001"
    block[34:34 + len(serial)] = serial
    return block


def escape(data):
    out = bytearray()
    for b in data:
        if b in (0x55, 0x04, 0x05):
            out.append(0x05)
        out.append(b)
    return out


class Device:
    def __init__(self, args):
        self.args = args
        self.block = default_block()
        self.baud = BAUDS[self.block[10]]
        self.flash = bytearray(b"\xff" * (1 << 24))
        self.boot = args.boot
        self.boot_flash = bytearray(b"\xff" * args.flash_size)
        self.buf = bytearray()
        self.relink_at = None
        self.master, self.slave = os.openpty()
        tty.setraw(self.slave)
        self.capture = open(args.capture, "ab")
        self.link()

    def link(self):
        if os.path.lexists(self.args.link):
            os.unlink(self.args.link)
        os.symlink(os.ttyname(self.slave), self.args.link)

    def send(self, data):
        os.write(self.master, bytes(data))

    def run(self):
        while True:
            ready, _, _ = select.select([self.master], [], [], 0.05)
            if self.relink_at is not None and time.time() >= self.relink_at:
                self.relink_at = None
                self.baud = BAUDS[self.block[10]]
                self.link()
            if not ready:
                continue
            data = os.read(self.master, 65536)
            self.capture.write(data)
            self.capture.flush()
            self.buf += data
            while self.buf:
                used = self.boot_command() if self.boot else self.command()
                if used is None:
                    break
                del self.buf[:used]

    # Printer and display role. Returns the bytes used, or None while a command is incomplete.
    def command(self):
        b = self.buf
        prefixes = (b"\x1d\x00", b"\x1d\x49", b"\x1d\x69", b"\x10\x04", b"\x1f\x46")
        if len(b) < 2 and b[0] in (0x1D, 0x10, 0x1F):
            return None
        head = bytes(b[:2])
        if head not in prefixes:
            return 1
        if head == b"\x1d\x00":
            if SPEEDS.get(termios.tcgetattr(self.master)[5]) == self.baud:
                self.send(b"\x16")
            return 2
        if len(b) < 3:
            return None
        op = b[2]
        if head == b"\x10\x04":
            self.send(b"\x12")
        elif head == b"\x1d\x49" and op in (0x43, 0x41):
            self.send((self.args.name if op == 0x43 else self.args.firmware).encode() + b"\0")
        elif head == b"\x1d\x69" and op == 0x43:
            self.send(b"_" + self.args.name.encode() + b"\0")
        elif head == b"\x1d\x69" and op == 0x01:
            self.send(bytes([self.args.model_id, 0]))
        elif head == b"\x1f\x46":
            return self.flash_command(op)
        else:
            return 1
        return 3

    def flash_command(self, op):
        b = self.buf
        need = {0x4E: 4, 0x65: 6, 0x70: 8, 0x72: 8}.get(op, 3)
        if len(b) < need:
            return None
        addr = b[3] | b[4] << 8 | b[5] << 16 if need >= 6 else 0
        count = b[6] | b[7] << 8 if need == 8 else 0
        if op == 0x4E:
            need += b[3]
        elif op == 0x70:
            need += count
        if len(b) < need:
            return None
        if op == 0x52:
            self.send(b"OK\0")
        elif op == 0x4F:
            self.send(self.block)
        elif op == 0x4E:
            if b[3] == 0:
                self.block = default_block()
            for i, v in enumerate(b[4:need]):
                if v != 0xFF:
                    self.block[i] = v
            self.send(b"OK\0")
        elif op == 0x40:
            if os.path.lexists(self.args.link):
                os.unlink(self.args.link)
            self.relink_at = time.time() + 1.0
        elif op == 0x65:
            start = addr & ~(SECTOR - 1)
            self.flash[start:start + SECTOR] = b"\xff" * SECTOR
            self.send(b"OK\0")
        elif op == 0x70:
            self.flash[addr:addr + count] = b[8:need]
            self.send(b"OK\0")
        elif op == 0x72:
            self.send(self.flash[addr:addr + count])
        return need

    # Boot loader role.
    def boot_command(self):
        b = self.buf
        if b[0] == 0x55:
            self.send(b"\x55")
            return 1
        packet, escaped = bytearray(), False
        for i, v in enumerate(b):
            if escaped:
                packet.append(v)
                escaped = False
            elif v == 0x05:
                escaped = True
            elif v == 0x04:
                self.boot_packet(packet)
                return i + 1
            else:
                packet.append(v)
        return None

    def boot_packet(self, packet):
        if len(packet) < 2 or sum(packet) & 0xFF != 0:
            return
        data = packet[:-1]
        cmd = data[0]
        if len(data) == 6 and not any(data):
            self.boot = False
            return
        reply = None
        if cmd == 0x09:
            size = len(self.boot_flash).to_bytes(4, "little")
            name = self.args.model_name.encode()[:8].ljust(8, b" ")
            reply = bytes([0x09, 0]) + size + bytes([0, 0, self.args.device_id, 0]) + name
        elif cmd == 0x03:
            self.boot_flash[:] = b"\xff" * len(self.boot_flash)
            reply = data[:4]
        elif cmd in (0x01, 0x02, 0x22) and len(data) >= 8:
            count = (data[2] | data[3] << 8) * 4
            offset = int.from_bytes(data[4:8], "little") - BOOT_BASE
            if offset < 0 or offset + count > len(self.boot_flash):
                reply = bytes([cmd, 0x01]) + data[2:8]
            elif cmd == 0x01:
                reply = data[:8] + self.boot_flash[offset:offset + count]
            else:
                block = data[8:8 + count] if cmd == 0x02 else b"\xff" * count
                self.boot_flash[offset:offset + count] = block
                reply = data[:8]
        elif cmd == 0x08:
            peak = data[4] | data[5] << 8 | data[6] << 16
            total = sum(self.boot_flash[:max(0, peak - SECTOR)]) & 0xFFFFFFFF
            reply = bytes([0x08, 0]) + total.to_bytes(4, "little")
        if reply is not None:
            check = (-sum(reply)) & 0xFF
            self.send(b"\x55" * 6 + escape(bytes(reply) + bytes([check])) + b"\x04")


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--link", default="/dev/ttyUSB0", help="path of the port")
    parser.add_argument("--capture", default="device.capture", help="file that records all bytes received")
    parser.add_argument("--name", default="WD-2027")
    parser.add_argument("--firmware", default="1.00")
    parser.add_argument("--model-id", type=int, default=0x27)
    parser.add_argument("--boot", action="store_true", help="start as the boot loader")
    parser.add_argument("--model-name", default="WD2027BL")
    parser.add_argument("--device-id", type=int, default=0x27)
    parser.add_argument("--flash-size", type=lambda s: int(s, 0), default=0x1F8000)
    Device(parser.parse_args()).run()


if __name__ == "__main__":
    main()
