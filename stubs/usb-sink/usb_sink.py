#!/usr/bin/env python3
"""Stand-in for the USB sink and its wireless sensors (a device is not rebuilt here).

It plays a USB sink on one end of a pseudo-terminal pair (made with socat) and sends the packets that
src/NSMyParser/CPacket.cs decodes, for a few sensors of different kinds, with values that change over time.
It answers the commands the program sends: an air configuration command (notification type 0xF0) for one of
its devices gets notification 0x01 (configuration accepted) from that device, for another device 0x02; an
interactive-mode command (0x12) gets 0x12 with status 0x02 (entered).

Of its sensors, a motion sensor on site AA-AA (the first site of the Motion Detection tab) reports motion
(tag 11), and an actuator on site 11-22 reports its state (tag 12) and sends the actuation notifications 0x06
(on) and 0x07 (off) in turn for its site; the notification carries the site in two signed bytes, so its site
bytes stay below 0x80.

Framing on the wire: a packet is sent as it is (8-byte header: device id big-endian, site id big-endian,
total length, sequence number; then the payload). The length byte delimits it; there is no other framing.

Usage: usb_sink.py PORT_PATH [PERIOD_SECONDS]
"""
import math
import os
import struct
import sys
import termios
import time
import tty

NOTIFICATION_SITE_ID = 0xFEFE

# (device id, site id, kind)
SENSORS = [
    (0x01020304, 0xAABB, "tilt"),
    (0x01020305, 0xAABB, "strain"),
    (0x01020306, 0xAABB, "volt_temp"),
    (0x01020307, 0xAABB, "displacement"),
    (0x0102030A, 0xAAAA, "motion"),
    (0x0102030B, 0x1122, "actuator"),
]


def header(did, sid, length, seq):
    return struct.pack(">IHBB", did, sid, length, seq)


def field_volt_temp(t):
    # tag 3: [1] dlink lqi (2 sets firmware version 2 and suppresses the lqi value), [2] temp, [3] volt
    return bytes([3, 2, 20 + int(5 * math.sin(t / 60.0)) & 0xFF, 180 + int(3 * math.sin(t / 30.0))])


def field_for(kind, t):
    if kind == "tilt":
        # tag 2: [1] n_avg, three Int16 little-endian
        x = int(1000 * math.sin(t / 20.0))
        y = int(500 * math.cos(t / 25.0))
        z = int(-200 + 50 * math.sin(t / 7.0))
        return bytes([2, 1]) + struct.pack("<hhh", x, y, z)
    if kind == "strain":
        # tag 1: [1] n, [2-3] time_diff, [4-5] last_sample_time, then n Int16 samples
        s = int(12000 + 3000 * math.sin(t / 15.0))
        return bytes([1, 1]) + struct.pack("<HHh", 0, 0, s)
    if kind == "volt_temp":
        # tag 8: two SByte temperatures
        a = int(21 + 4 * math.sin(t / 40.0))
        b = int(18 + 2 * math.cos(t / 50.0))
        return bytes([8, a & 0xFF, b & 0xFF, 0])
    if kind == "motion":
        # tag 11: motion detected (the parser records 1; the body is unused)
        return bytes([11, 0, 0, 0])
    if kind == "actuator":
        # tag 12: [1] [2] [3] state bytes; 1 = off, 2 = on, as the notifications 0x07 / 0x06
        return bytes([12, actuation_state(t), 0, 0])
    if kind == "displacement":
        # tag 5: [1] measurement length, [2-3] UInt16
        return bytes([5, 100]) + struct.pack("<H", int(2000 + 800 * math.sin(t / 18.0)))
    raise ValueError(kind)


def actuation_state(t):
    return 2 if int(t / 10) % 2 == 0 else 1


def sync_packet(did, sid, seq, kind, t):
    payload = field_volt_temp(t) + field_for(kind, t)
    return header(did, sid, 8 + len(payload), seq) + payload


def notification(did, seq, target, notif_type, status, reserved2=0, reserved3=0):
    payload = struct.pack("<I", target) + bytes([notif_type, status, reserved2 & 0xFF, reserved3 & 0xFF])
    return header(did, NOTIFICATION_SITE_ID, 8 + len(payload), seq) + payload


class Sink:
    def __init__(self, path):
        self.fd = os.open(path, os.O_RDWR | os.O_NOCTTY | os.O_NONBLOCK)
        try:
            tty.setraw(self.fd)
            attrs = termios.tcgetattr(self.fd)
            attrs[3] &= ~termios.ECHO
            termios.tcsetattr(self.fd, termios.TCSANOW, attrs)
        except termios.error:
            pass
        self.seq = {did: 1 for did, _, _ in SENSORS}   # odd first sequence number (sets the firmware version)
        self.rx = bytearray()

    def write(self, data):
        os.write(self.fd, data)

    def next_seq(self, did):
        s = self.seq.get(did, 1)
        self.seq[did] = (s + 1) & 0xFF
        return s

    def send_round(self, t):
        for did, sid, kind in SENSORS:
            self.write(sync_packet(did, sid, self.next_seq(did), kind, t))
            if kind == "actuator":
                # 0x06 actuated / 0x07 released, for the actuator's own site (reserved2, reserved3)
                notif_type = 0x06 if actuation_state(t) == 2 else 0x07
                self.write(notification(did, self.next_seq(did), 0xFEFEFEFE, notif_type, 0, sid >> 8, sid & 0xFF))

    def poll_commands(self):
        try:
            chunk = os.read(self.fd, 4096)
        except BlockingIOError:
            return
        self.rx += chunk
        while len(self.rx) >= 8:
            length = self.rx[6]
            if length < 8:
                del self.rx[0]          # not a header: drop a byte and look again
                continue
            if len(self.rx) < length:
                return
            frame = bytes(self.rx[:length])
            del self.rx[:length]
            self.answer(frame)

    def answer(self, frame):
        did, sid, length, seq = struct.unpack(">IHBB", frame[:8])
        payload = frame[8:]
        print("command: " + frame.hex(" "), flush=True)
        if sid != NOTIFICATION_SITE_ID or len(payload) < 5:
            return
        notif_type = payload[4]
        known = any(d == did for d, _, _ in SENSORS)
        if notif_type == 0xF0:
            reply = 0x01 if known else 0x02
            self.write(notification(did, self.next_seq(did), 0xFEFEFEFE, reply, 0))
        elif notif_type == 0x12:
            self.write(notification(did, self.next_seq(did), struct.unpack("<I", payload[:4])[0], 0x12, 0x02))


# The high-performance vibration sensor's test console (vibration_test.py beside this file).
import vibration_test  # noqa: E402
vibration_test.install(Sink)


def main():
    if len(sys.argv) < 2:
        print(__doc__)
        return 2
    period = float(sys.argv[2]) if len(sys.argv) > 2 else 2.0
    sink = Sink(sys.argv[1])
    start = time.time()
    next_round = start
    while True:
        now = time.time()
        if now >= next_round:
            sink.send_round(now - start)
            next_round = now + period
        sink.poll_commands()
        time.sleep(0.05)


if __name__ == "__main__":
    sys.exit(main())
