#!/usr/bin/env python3
"""Stand-in for the Lightning Bug Plus device, not the real hardware: a pseudo-terminal linked as
the first free /dev/ttyUSB<n> that speaks the device's serial protocol as FirmwareUpdater uses it.
Prints the link's name first, then a line for each thing it is asked and does. Needs root.

  B       -> LB+BootFW<version>, or LB+Boot with no firmware
  ~       -> 12-character board id; its last character is the revision (0: GEN1, 1: GEN2)
  P       -> +, then Intel HEX records, each ended by \\n (GEN1) or @ (GEN2): + for the next,
             ! after the end record, ? for a record it rejects
  G       -> runs the programmed firmware (version 1.7)
  S       -> the settings, NAME=VALUE a line
  W...\\n  -> stores NAME=VALUE: ! when it holds NAME, else ?
"""
import argparse
import os
import pty
import signal
import sys
import tty

parser = argparse.ArgumentParser()
parser.add_argument("--fw", help="firmware version, e.g. 1.5; none when left out")
parser.add_argument("--gen", type=int, choices=(1, 2), default=1, help="board generation")
parser.add_argument("settings", nargs="*", help="NAME=VALUE")
args = parser.parse_args()
fw = args.fw
settings = dict(s.split("=", 1) for s in args.settings)
end_mark = b"\n" if args.gen == 1 else b"@"

master, slave = pty.openpty()
tty.setraw(slave)
n = 0
while os.path.lexists(f"/dev/ttyUSB{n}"):
    n += 1
link = f"/dev/ttyUSB{n}"
os.symlink(os.ttyname(slave), link)
signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))


def say(text):
    print(text, flush=True)


def send(text):
    os.write(master, text.encode())


def check(record):
    """The record's (address, type, data) when it is a valid Intel HEX record, else None."""
    try:
        raw = bytes.fromhex(record[1:].decode())
    except ValueError:
        return None
    if record[:1] != b":" or len(raw) < 5 or len(raw) != raw[0] + 5 or sum(raw) & 0xFF:
        return None
    return (raw[1] << 8) | raw[2], raw[3], raw[4:-1]


def serve():
    global fw
    mode, buf, memory = "command", b"", {}
    while True:
        c = os.read(master, 1)
        if mode != "command":
            if c != (end_mark if mode == "program" else b"\n"):
                buf += c.strip(b"\r")
                continue
            if mode == "write":
                name, _, value = buf.decode().partition("=")
                if name in settings:
                    settings[name] = value
                    say(f"setting {name}={value}")
                    send("!")
                else:
                    say(f"unknown setting {name}")
                    send("?")
                mode = "command"
            else:
                record = check(buf)
                if record is None:
                    say(f"rejected record {buf.decode(errors='replace')}")
                    send("?")
                elif record[1] == 1:
                    say("end record")
                    send("!")
                    mode = "command"
                else:
                    say(f"record {record[0]:04X}")
                    for i, byte in enumerate(record[2]):
                        memory[record[0] + i] = byte
                    send("+")
            buf = b""
        elif c == b"B":
            say("asked B")
            send("LB+Boot" + ("FW" + fw if fw else ""))
        elif c == b"~":
            say("asked ~")
            send(f"BOARDID-REV{args.gen - 1}")
        elif c == b"P":
            say("programming")
            mode, memory = "program", {}
            send("+")
        elif c == b"G":
            fw = "1.7"
            span = f" at {min(memory):04X}-{max(memory):04X}" if memory else ""
            say(f"running firmware: {len(memory)} bytes{span}")
        elif c == b"S":
            say("asked S")
            send("".join(f"{k}={v}\n" for k, v in settings.items()))
        elif c == b"W":
            mode = "write"


say(link)
try:
    serve()
except KeyboardInterrupt:
    pass
finally:
    os.remove(link)
