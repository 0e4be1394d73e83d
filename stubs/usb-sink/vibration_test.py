#!/usr/bin/env python3
"""Stand-in for the test console of a high-performance vibration sensor (a device is not rebuilt here).

Written from the program's side: frmAirUpdate.Handlers.cs (SendHighPerfVibCommand) sends a packet to the
device and site entered, payload [0-3] device id, [4] 38, [5] command letter, [6] sub-command, [7..] arguments;
frmAirUpdate.cs (CheckHighPerfVibPktMKK) reads the replies: text packets (payload[4] == 38) and, for a download,
"SENDING TEST DATA. PLEASE WAIT", data blocks (payload[4] == 31: [5] axis 0/1/2, [6-7] block number little-endian,
[8..71] 32 Int16 samples; block 0 carries the test header: [8..31] name, [36..38] number of samples, [40] interval),
then "DATA SENT".

The device keeps the tests started on it (name, samples, interval) and answers every command with a text line.
usb_sink.py installs it (install(Sink)); run on its own it starts usb_sink.py, with it:
    vibration_test.py PORT_PATH [PERIOD_SECONDS]
"""
import math
import struct
import sys
import time

TEXT_PKT = 38
DATA_PKT = 31


class TestConsole:
    def __init__(self):
        self.tests = []         # [name, samples per axis, interval]
        self.name = ""
        self.enabled = True

    def text(self, sink, did, sid, message):
        payload = struct.pack(">I", did) + bytes([TEXT_PKT]) + message.encode("ascii")[:200]
        sink.write(struct.pack(">IHBB", did, sid, 8 + len(payload), sink.next_seq(did)) + payload)

    def data(self, sink, did, sid, axis, block, body):
        payload = struct.pack(">I", did) + bytes([DATA_PKT, axis]) + struct.pack("<H", block) + body
        sink.write(struct.pack(">IHBB", did, sid, 8 + len(payload), sink.next_seq(did)) + payload)

    def send_test(self, sink, did, sid, test):
        name, samples, interval = test
        self.text(sink, did, sid, "SENDING TEST DATA. PLEASE WAIT")
        header = bytearray(64)
        header[0:24] = name.encode("ascii")[:24].ljust(24, b"\0")
        header[28:31] = struct.pack("<I", samples)[:3]
        header[32] = interval
        self.data(sink, did, sid, 0, 0, bytes(header))
        for block in range(1, samples // 32 + 1):
            for axis in range(3):
                values = []
                for i in range(32):
                    n = (block - 1) * 32 + i
                    values.append(int(16 * (100 + 50 * axis) * math.sin(2 * math.pi * n / (64.0 + 16 * axis))))
                self.data(sink, did, sid, axis, block, struct.pack("<32h", *values))
            time.sleep(0.002)
        self.text(sink, did, sid, "DATA SENT")

    def answer(self, sink, frame):
        did, sid = struct.unpack(">IH", frame[:6])
        payload = frame[8:]
        if len(payload) < 7 or payload[4] != TEXT_PKT:
            return False
        command, sub, args = chr(payload[5]), payload[6], payload[7:]
        arg_text = args[:24].rstrip(b"\0").decode("ascii", "replace")
        if command == "N":
            self.name = args.rstrip(b"\0").decode("ascii", "replace")
            self.text(sink, did, sid, "NAME SET: " + self.name)
        elif command == "T":
            samples, interval = args[24] * 2048, args[25]
            self.tests.append([arg_text, samples, interval])
            self.text(sink, did, sid, "TEST STARTED: " + arg_text)
        elif command == "P":
            self.text(sink, did, sid, "TEST STOPPED")
        elif command == "L":
            self.text(sink, did, sid, "TESTS: " + (" ".join(t[0] for t in self.tests) or "NONE"))
        elif command == "S":
            self.text(sink, did, sid, "STATUS: %s, %d TESTS" % ("ENABLED" if self.enabled else "DISABLED", len(self.tests)))
        elif command == "D":
            self.tests = [t for t in self.tests if t[0] != arg_text]
            self.text(sink, did, sid, "TEST DELETED: " + arg_text)
        elif command in "XR":
            self.tests = []
            self.text(sink, did, sid, "ALL DELETED")
        elif command in "EF":
            self.enabled = command == "E"
            self.text(sink, did, sid, "ENABLED" if self.enabled else "DISABLED")
        elif command == "%":
            if sub == 1:
                chosen = [t for t in self.tests if t[0] == arg_text]
            elif sub == 3:
                chosen = self.tests[args[0]:args[0] + 1] if args else []
            elif sub == 4:
                chosen = self.tests[0::2]
            elif sub == 5:
                chosen = self.tests[1::2]
            else:
                chosen = list(self.tests)
            if not chosen:
                self.text(sink, did, sid, "NO SUCH TEST")
                if sub == 3:
                    self.text(sink, did, sid, "DATA SENT")   # an empty block: the program asks for the next one
            for test in chosen:
                self.send_test(sink, did, sid, test)
        else:
            self.text(sink, did, sid, "UNKNOWN COMMAND")
        return True


def install(sink_class):
    """Makes usb_sink.Sink answer test console commands too."""
    plain_answer = sink_class.answer

    def answer(self, frame):
        if not hasattr(self, "test_console"):
            self.test_console = TestConsole()
        if not self.test_console.answer(self, frame):
            plain_answer(self, frame)

    sink_class.answer = answer


if __name__ == "__main__":
    import usb_sink
    sys.exit(usb_sink.main())
